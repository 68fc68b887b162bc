/*
 * Drives one enemy boat through a small attack cycle held in status. In status 0 it wanders and
 * flees, with its gun easing back to straight ahead. Once the 5–9 second timer ends it seeks the
 * target (status 1). Facing within 45°, within 30 units and upright, it stops (status 2) and
 * swings the gun. When the turret is within 10° it fires (status 3) for up to 5 seconds. Reaching
 * the target or running out of time returns it to status 0.
 */
using UnityEngine;

public class BoatAttackController : MonoBehaviour {

	public Transform Gun;
	public Transform Turret;
	public Transform FirePos;
	
	public Transform PrefabBullet;
	
	int status = 0;
	/// <summary>
	/// Seconds until the next attack run; integer Random.Range(5,10) gives 5 to 9.
	/// </summary>
	float timeForAttack = 10;
	/// <summary>
	/// Time left in the current attack; set to 60 on stopping, then 5 once aimed.
	/// </summary>
	float timeEndAttack = 20;
	/// <summary>
	/// Starts at 0.5, so the first shot can come half a second into status 3; later shots are one
	/// second apart.
	/// </summary>
	float timePerFire = 0.5f;
	public Vector3 target = new Vector3(0,3,0);
	
	public float force = 2;
	
	// Use this for initialization
	void Start () {
		timeForAttack = Random.Range(5,10);
	}
	
	// Update is called once per frame
	void Update () {
		
		timeForAttack -= Time.deltaTime;
		timeEndAttack -= Time.deltaTime;

		// Flips a capsized boat back upright, so the up-angle check before stopping can still
		// pass.
		if( Vector3.Angle(transform.up, Vector3.up) > 90 ){
			transform.up = Vector3.up;
		}

		if(status == 0 && timeForAttack <= 0){
			
			status = 1;
			transform.GetComponent<SimpleSteer.SteerWander>().enabled = false;
			transform.GetComponent<SimpleSteer.SteerFlee>().enabled = false;
			transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = true;
		}
		
		if(status == 1){
			Vector3 dirP = transform.forward;
			dirP.y = 0;
			Vector3 dirA = target - transform.position;
			dirA.y = 0;
			
			float angle = Vector3.Angle( dirP, dirA );
			
			if (angle<45 )
			{
				// Needs to be both close and tilted under 30°, so a rolling boat keeps moving
				// until it settles.
				if((transform.position - target).magnitude < 30 && Vector3.Angle( transform.up, Vector3.up) <30 )
				{
					// Stopping gives 60 seconds to turn the gun on target before the attack is
					// abandoned.
					timeEndAttack = 60;
					status = 2;
					transform.GetComponent<SimpleSteer.BoatVehicle>().MaxSpeed = 0;
				}
				
			}
			
		}
		
		// target mat dat
		if(status == 0){
			Gun.localRotation = Quaternion.Lerp(Gun.localRotation, Quaternion.Euler(0,0,0), 1* Time.deltaTime);
		}
		
		if( status == 2 || status == 3){
			
			// Both tests ignore height: y is zeroed, so only heading counts.
			Vector3 dirP = Turret.forward;
			
			dirP.y = 0;
			Vector3 dirA = target - Turret.position;
			dirA.y = 0;

			float angle_ = Utility.SignedAngleBetween(dirP,dirA,Vector3.up);
			float angle = Vector3.Angle( dirP, dirA );
			
			Quaternion rot;
			
			if( angle_ <= 180){
				rot = Quaternion.Euler(0, (Gun.localRotation.eulerAngles.y + angle), 0);
			}else{
				rot = Quaternion.Euler(0, (Gun.localRotation.eulerAngles.y - angle), 0);
			}
			
			Quaternion rot_ = Gun.localRotation;
			// Lerping by deltaTime moves the gun a frame-sized fraction of the way each frame, so
			// it slows as it nears the aim.
			Gun.localRotation = Quaternion.Lerp(rot_, rot, Time.deltaTime);
		}
		
		if( status == 2){
			
			Vector3 dirP = Turret.forward;
			dirP.y = 0;
			Vector3 dirA = target - Turret.position;
			dirA.y = 0;
			
			float angle = Vector3.Angle( dirP, dirA );
			
			if( angle < 10){
				status = 3;
				// Once aimed, the boat has only 5 more seconds of firing.
				timeEndAttack = 5;
			}
		}
		
		if(status !=0 ){
			Vector3 pos = transform.position;
			pos.y = 0;
			Vector3 posTg = target;
			posTg.y = 0;
			
			// Within 2 units horizontally of the target, the boat drops the attack and goes back
			// to wandering.
			if( (posTg-pos).magnitude<2 ){
				
				timeForAttack = Random.Range(5,10);
				status = 0;
				transform.GetComponent<SimpleSteer.BoatVehicle>().MaxSpeed = 3;
				transform.GetComponent<SimpleSteer.SteerWander>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerFlee>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = false;
				
			}
			
		}
		
		if(status == 2 || status == 3 ){
			if ( timeEndAttack <= 0){
				
				timeForAttack = Random.Range(5,10);
				status = 0;
				transform.GetComponent<SimpleSteer.BoatVehicle>().MaxSpeed = 3;
				transform.GetComponent<SimpleSteer.SteerWander>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerFlee>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = false;
				
			}
		}
		
		if( status == 3){
			Vector3 dir = - (Gun.position - target).normalized;
			
			timePerFire -= Time.deltaTime;
			
			RaycastHit hit;
			// A shot is fired only when the line from the gun to the target first hits something
			// tagged Board; anything in between blocks it.
			if(	timePerFire <=0 && Physics.Raycast( Gun.position, dir, out hit, 300)){
				
				if(	hit.collider.gameObject.tag == "Board")
				{
					timePerFire = 1;
					
					Transform ammo = Instantiate(PrefabBullet, Turret.position, Quaternion.identity) as Transform;
					ammo.forward = Turret.forward;
					// Tagged Board so that supply crates, which react only to Ammo, are not
					// collected by enemy fire.
					ammo.gameObject.tag = "Board";
					
					ammo.rigidbody.AddForce( ammo.forward * force );
				}
				
			}
		}
	}
}
