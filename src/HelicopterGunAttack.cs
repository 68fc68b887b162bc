/*
 * Runs a two-state attack cycle for a helicopter with two guns. While wandering (status 0), a
 * countdown starts a charge toward target, switching flee-origin steering off and seek-origin
 * steering on. During the charge it fires one bullet from each gun every 1.5 seconds, but only
 * while it faces within 45 degrees of the target and is more than 3 units away. It goes back to
 * wandering after 10 seconds or once it is within 2 units of the target.
 */
using UnityEngine;
using SimpleSteer;

public class HelicopterGunAttack : MonoBehaviour {
	public Transform GunLeft;
	public Transform GunRight;
	public Transform FirePos;
	public Transform PrefabBullet;
	public Vector3 target = new Vector3(0,4,0);
	private float timeForAttack = 5.0f;
	private float timeEndAttack = 50.0f;
	private float timePerFire = 0.5f;
	public float force = 2f;
	/// <summary>
	/// status is never set in Start, so it begins at the int default of 0 and the wander countdown
	/// runs from the first frame.
	/// </summary>
	private int status;
	//-1 - nothing
	//0 - wander
	//1 - charge attack
	// Use this for initialization
	void Start () {
		timeForAttack = Random.Range(1,1);	
	}
	
	// Update is called once per frame
	void Update () {
		timeForAttack -= Time.deltaTime;
		timeEndAttack -= Time.deltaTime;
		if (status==0 && timeForAttack <=0) {
			//attack !
			status = 1;
			timeEndAttack = 10.0f;
			transform.GetComponent<SteerFleeOrigin>().enabled = false;
			transform.GetComponent<SteerSeekOrigin>().enabled = true;
		}
		if (status==1) {
			Vector3 pPos = transform.position;
			// Only the helicopter's height is zeroed; target keeps its own y, so the distance
			// includes the target's height.
			pPos.y = 0;
			Vector3 tPos = target; 
			if ((tPos - pPos).magnitude < 2 || timeEndAttack <=0) {
				// The integer overload of Random.Range excludes its upper bound, so the next
				// charge comes a whole 15 to 19 seconds later.
				timeForAttack = Random.Range(15,20);	
				status = 0;
				transform.GetComponent<SteerWander>().enabled = true;
				transform.GetComponent<SteerFleeOrigin>().enabled = true;
				transform.GetComponent<SteerSeekOrigin>().enabled = false;
			}
		}
		if (status==1) {
			Vector3 pPos = transform.position;
			pPos.y = 0;
			Vector3 tPos = target;
			Vector3 tmp = (tPos - pPos).normalized;
			// Each bullet is aimed from its own gun toward target, so the two bullets converge.
			Vector3 tmpBullet = -(GunLeft.position - target).normalized;
			Vector3 tmpBullet2 = -(GunRight.position - target).normalized;
			float a = Vector3.Angle(transform.forward, tmp);
			if (a<45) {
				if ((tPos-pPos).magnitude >3) {
					timePerFire -=Time.deltaTime;
				
					if (timePerFire<=0) {
						timePerFire= 1.5f;
						Transform bullet = Instantiate(PrefabBullet,GunLeft.position, Quaternion.identity) as Transform;
						bullet.forward = tmpBullet;
						bullet.gameObject.tag = "Board";
						Transform bullet2 = Instantiate(PrefabBullet,GunRight.position, Quaternion.identity) as Transform;
						bullet2.forward = tmpBullet2;
						bullet2.gameObject.tag = "Board";
					}
				}
			}
		}
		

	}
}
