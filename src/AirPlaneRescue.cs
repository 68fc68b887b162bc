/*
 * Flies the rescue plane across the scene and drops a run of supply crates once. At start,
 * SimpleSteer's seek behaviour is aimed at the far exit point. Each frame, the plane starts
 * dropping when it comes within 40 units of the drop point. When it comes within 10 units of the
 * exit point, it hides itself and tells GameController the plane is inactive.
 */
using UnityEngine;
using System.Collections;

public class AirPlaneRescue : MonoBehaviour {

	public Transform BoxHP;
	public Transform BoxBullet;
	public Transform BoxProjectile;
	public Transform BoxMissile;

	public bool isRescue;
	/// <summary>
	/// Drop point: crates begin falling once the plane is within 40 units of this.
	/// </summary>
	public Vector3 target = new Vector3(0,30,0);
	public Vector3 from = new Vector3(100,30,-25);
	public Vector3 to = new Vector3(0,20,0);


	// Use this for initialization
	void Start () {
		calculateTarget();
	}

	public void calculateTarget(){		
		// The exit point is fixed here and replaces whatever the inspector set.
		to = new Vector3(-100,30,-25);
		gameObject.GetComponent<SimpleSteer.SteerSeekAuto>().Target = to;
	}

	void Update() {
		// The isRescue flag makes the drop run start only once per flight.
		if(!isRescue){
			if((transform.position - target).magnitude<40)
			{
				DoRescue();
			}
		}

		if((transform.position - to).magnitude<10)
		{
			gameObject.SetActive(false);
			GameController.SetAirPlaneActive(false);
		}
		
	}

	void DoRescue()
	{
		isRescue = true;
		StartCoroutine(addBox());
	}

	IEnumerator addBox()
	{
		for(int i =0; i<8; i++)
		{
			// The integer overload excludes the upper bound, so this gives 1, 2 or 3: bullet,
			// projectile or missile crates.
			int rnd = Random.Range(1, 4);
			// Crates one and four are always health, so each run of eight holds at least two.
			if(i == 0 || i == 3){
				rnd = 0;
			}

			if(rnd == 0){
				Instantiate(this.BoxHP, transform.position-transform.forward*5-transform.up*10, Quaternion.identity);
			}else if(rnd == 1){
				Instantiate(this.BoxBullet, transform.position - transform.forward*5-transform.up*10, Quaternion.identity);
			}else if(rnd == 2){
				Instantiate(this.BoxProjectile, transform.position - transform.forward*5-transform.up*10, Quaternion.identity);
			}else if(rnd == 3){
				Instantiate(this.BoxMissile, transform.position - transform.forward*5-transform.up*10, Quaternion.identity);
			}

			// The integer Random.Range gives 3 to 9, so crates fall 0.3 to 0.9 seconds apart.
			float rnd2 = Random.Range(3, 10) / 10f;
			yield return new WaitForSeconds(rnd2);
		}
	}

}
