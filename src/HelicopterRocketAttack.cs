/*
 * Runs the same wander-and-charge cycle for a helicopter with a single gun. A charge turns wander
 * and flee steering off and SteerSeekAuto on. While charging, it launches one rocket per second
 * when the gun points within 10 degrees of the target and the target is more than 10 units away
 * horizontally. The charge ends after 10 seconds or within 2 units of the target.
 */
using UnityEngine;
using SimpleSteer;

public class HelicopterRocketAttack : MonoBehaviour {
	public Transform Gun;
	public Transform FirePos;
	public Transform PrefabBullet;
	public Vector3 target = new Vector3(0,1.5f,0);
	private float timeForAttack = 10.0f;
	private float timeEndAttack = 10.0f;
	private float timePerFire = 0.5f;
	public float force = 2f;
	private int status;
	//-1 - nothing
	//0 - wander
	//1 - charge attack
	// Use this for initialization
	void Start () {
		// The integer Random.Range excludes the upper bound, so the first charge begins 5 to 9
		// whole seconds after Start.
		timeForAttack = Random.Range(5,10);	
	}
	
	// Update is called once per frame
	void Update () {
		timeForAttack -= Time.deltaTime;
		timeEndAttack -= Time.deltaTime;
		if (status==0 && timeForAttack <=0) {
			//attack !
			status = 1;
			timeEndAttack = 10.0f;
			transform.GetComponent<SteerWander>().enabled = false;
			transform.GetComponent<SteerFlee>().enabled = false;
			transform.GetComponent<SteerSeekAuto>().enabled = true;
		}
		if (status==1) {
			Vector3 pPos = transform.position;
			pPos.y = 0;
			Vector3 tPos = target; 
			if ((tPos - pPos).magnitude < 2 || timeEndAttack <=0) {
				timeForAttack = Random.Range(15,20);	
				status = 0;
				transform.GetComponent<SteerWander>().enabled = true;
				transform.GetComponent<SteerFlee>().enabled = true;
				transform.GetComponent<SteerSeekAuto>().enabled = false;
			}
		}
		if (status==1) {
			Vector3 pPos = transform.position;
			pPos.y = 0;
			Vector3 tPos = target;
			Vector3 tmp = (tPos - pPos).normalized;
			Vector3 tmpBullet = -(Gun.position - target).normalized;
				
			float a = Vector3.Angle(Gun.forward, tmp);
			if (a<10) {
				if ((tPos-pPos).magnitude >10) {
					timePerFire -=Time.deltaTime;

					if (timePerFire<=0) {
						timePerFire= 1f;
						// The rocket spawns 0.1 above the gun and 0.3 along the aim direction,
						// faces along the gun's forward, and is pushed toward the target by force.
						Transform bullet = Instantiate(PrefabBullet,Gun.position+Vector3.up*0.1f+tmpBullet*0.3f, Quaternion.identity) as Transform;
						bullet.forward = Gun.forward;
						bullet.gameObject.tag = "Board";
						bullet.rigidbody.AddForce(tmpBullet*force);
					}

				}
			}
		}
		
	}
}
