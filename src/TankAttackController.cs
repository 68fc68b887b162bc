/*
 * Runs an enemy tank's attack cycle as a state machine in status. State 0 wanders, 1 seeks the
 * target, 2 stops and turns the gun toward it, and 3 fires shells. Each Update counts down the
 * timers, moves between states, switches which SimpleSteer behaviours are enabled and sets
 * TankVehicle.MaxSpeed. The tank goes back to wandering with a new random wait when it gets within
 * 2 units of the target on the ground plane, or when timeEndAttack runs out in state 2 or 3. A
 * shell is fired only when a raycast along the aim line hits an object tagged Board.
 */
using UnityEngine;

public class TankAttackController : MonoBehaviour 
{
	//Chuc nag tan cong
	public Transform Gun;
	public Transform Turret;
	public Transform FirePos;
	public Transform PrefabBullet;
	int status = 0;
	float timeForAttack = 10;
	public Vector3 target = new Vector3(0f,3f,0f);
	public float force = 2;
	
	float timeEndAttack = 20;
	float timePerFire = 0.5f;
	
	void Start () 
	{
		// The int overload of Random.Range returns 5 to 9, so the first attack starts 5 to 9
		// seconds in.
		timeForAttack = Random.Range(5, 10); 
	}
	
	void Update () 
	{
		timeForAttack -= Time.deltaTime;
		timeEndAttack -= Time.deltaTime;
		// If the tank tips more than 90 degrees from upright, it is snapped back upright.
		if ( Vector3.Angle ( transform.up, Vector3.up) > 90)
			transform.up = Vector3.up;
	
		//Kiem tra neu chua danh
		if (status == 0)
		{
			if (timeForAttack <=0)
			{
				status = 1;
				
				// Wandering and fleeing are switched off and auto-seek is switched on, so the
				// steering heads only for the target.
				transform.GetComponent<SimpleSteer.SteerWander>().enabled = false;
				transform.GetComponent<SimpleSteer.SteerFlee>().enabled = false;
				
				transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = true;
			}
		}
		
		//Tinh toan xem co xoay ve huong cua muc tieu khong
		if (status == 1)
		{
			Vector3 vec1 = transform.forward; vec1.y = 0; 
			Vector3 vec2 = target - transform.position; vec2.y = 0;
			// Both vectors have y set to zero, so the angle is measured on the ground plane.
			float angle = Vector3.Angle(vec1, vec2);
			
			//Neu goc quay ma nho hownhay 90 do la quay dau nong 
			if (angle<90)
			{ 
				//Tinh khoang cach va neu khoang cach < 30 thi thoi di chuyen
				if ( (transform.position - target).magnitude < 30 && Vector3.Angle(transform.up, Vector3.up)<30)
				{
					// The tank stops only within 30 units of the target and when tilted less than
					// 30 degrees. It then has 60 seconds to finish aiming.
					timeEndAttack = 60;
					status = 2;	
					transform.GetComponent<SimpleSteer.TankVehicle>().MaxSpeed = 0;
				}	
			}
		}
		
		
		//Quay phao ve huong co dinh
		if (status == 0)
		{
			// While idle, the gun eases back toward zero local rotation.
			Gun.localRotation = Quaternion.Lerp( Gun.localRotation, Quaternion.Euler(0f, -0f, 0f), 1f * Time.deltaTime);
		}
		
		//Quay ve muc tieu co dinh
		if (status == 2 || status == 3)
		{
			Vector3 vec1 = Turret.forward; vec1.y = 0; 
			Vector3 vec2 = target - Turret.position; vec2.y = 0; 
			// SignedAngleBetween returns 0..360. Values up to 180 turn the gun one way and values
			// above 180 turn it the other way, by the unsigned angle2.
			float angle = Utility.SignedAngleBetween(vec1, vec2, Vector3.up);
			float angle2 = Vector3.Angle(vec1, vec2);
			Quaternion targetRotation;
			if ( angle <= 180)
				targetRotation = Quaternion.Euler(0f, Gun.localRotation.eulerAngles.y + angle2, 0f);
			else targetRotation = Quaternion.Euler(0f, Gun.localRotation.eulerAngles.y - angle2, 0f);
			
			Quaternion befor = Gun.localRotation;
			

			// Lerping by deltaTime covers a fraction of the remaining gap each frame, so the turn
			// slows as it nears the target.
			Gun.localRotation = Quaternion.Lerp(befor, targetRotation, Time.deltaTime);
		}
		
		//Huong ve phia muc tieu
		if (status == 2)
		{
			Vector3 vec1 = Turret.forward; vec1.y = 0; 
			Vector3 vec2 = target - Turret.position; vec2.y = 0; 
			float angle = Vector3.Angle(vec1, vec2);
			// Once the gun is within 10 degrees, the tank starts firing and has 5 seconds to
			// shoot.
			if (angle<10)
			{
				status = 3;
				timeEndAttack = 5;		//No sung trong vong 5s
			}
		}
		
		//Kiem tra xem di den muc tieu chua
		if (status != 0)
		{
			Vector3 pos = transform.position; pos.y = 0;
			Vector3 target2 = target; target2.y = 0;
			// Distance is compared on the ground plane. Within 2 units the target counts as
			// reached, and the tank goes back to wandering at MaxSpeed 3.
			if ( (target2-pos).magnitude <2)
			{
				timeForAttack = Random.Range(5, 10); 
				status = 0;
				
				transform.GetComponent<SimpleSteer.TankVehicle>().MaxSpeed = 3;
				
				transform.GetComponent<SimpleSteer.SteerWander>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerFlee>().enabled = true;
				
				transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = false;
			}
		}
		
		if (status == 2 || status == 3)
		{
			// Whichever timer value was set last (60 for aiming, 5 for firing) ends the attack the
			// same way.
			if (timeEndAttack <=0)
			{
				timeForAttack = Random.Range(5, 10); 
				status = 0;
				
				transform.GetComponent<SimpleSteer.TankVehicle>().MaxSpeed = 3;
				
				transform.GetComponent<SimpleSteer.SteerWander>().enabled = true;
				transform.GetComponent<SimpleSteer.SteerFlee>().enabled = true;
				
				transform.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = false;
			}
		}
		
		//ban cau
		if (status == 3)
		{
			//muc tieu
			Vector3 muctieu = -(Gun.position - target).normalized;
			
			//Xac dinh khoang cache de no
			timePerFire -= Time.deltaTime;
			
			RaycastHit hitInfo;
			// The first shot waits until timePerFire drops below its start value of 0.5, and later
			// shots wait 1 second. While the ray misses Board, the counter stays at or below zero,
			// so a shot goes off on the first frame the ray hits.
			if (timePerFire <=0)
				if (Physics.Raycast(Gun.position, muctieu, out hitInfo, 300)) 
					if (hitInfo.collider.gameObject.tag == "Board")
					{ 
						//Set time per fire
						timePerFire = 1f;
						//Tao banh dan
						Transform clone = Instantiate(PrefabBullet, Turret.position, Quaternion.identity) as Transform;
						// The shell spawns at the turret but flies along the gun-to-target
						// direction. It is tagged Ammo and pushed by force.
						clone.forward = muctieu;
						clone.gameObject.tag = "Ammo";
						clone.GetComponent<Rigidbody>().AddForce(clone.forward * force);
					}
		}
	}
}
