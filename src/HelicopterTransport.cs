/*
 * Moves a transport helicopter through the stages numbered in goStatus. It steers to within 3
 * units of targetPos, then descends at 3 units per second until ground on layer 8 is less than 2
 * units below. There it stops its vehicle and starts a coroutine that drops three soldiers one
 * second apart, each added to the enemy list and enemy HP totals. It then climbs at 2 units per
 * second, seeks a random point 150 units from the world origin, and destroys itself within 0.5
 * units of that point.
 */
using UnityEngine;
using System.Collections;
using SimpleSteer;

public class HelicopterTransport : Vehicle {
	public Transform dropPos;
	public Transform prefabEnemy;
	public Vector3 targetPos;
	/// <summary>
	/// Stage 3 has no branch in Update, so the helicopter stays still while dropSolider runs, and
	/// the coroutine moves it on to 4.
	/// </summary>
	private int goStatus;
	//1 - den
	//2 - ha
	//3 - tha
	//4 - len
	//5 - bay xa
	private int numberEnemy = 3;
	// Use this for initialization
	void Start () {
		goStatus = 1;	
	}
	
	IEnumerator dropSolider(int num) {
		int i=0;
		while(i<num) {
			Transform prefab = Instantiate(prefabEnemy,dropPos.position,Quaternion.identity) as Transform;
			prefab.gameObject.tag = "Soldier";
			prefab.gameObject.layer = 9;	
			prefab.gameObject.GetComponent<SteerContact>().enabled = true;
			GameController.ListEnemy().Add(prefab);			
			GameController.EnemyHP+=1;
			// The maximum only grows, so InputController's enemy HP maximum tracks the highest
			// count reached.
			if (GameController.EnemyHPMax<GameController.EnemyHP) GameController.EnemyHPMax = GameController.EnemyHP;
			InputController.HPEnemyMax  = GameController.EnemyHPMax;
			InputController.SetHPEnemyValue(GameController.EnemyHP);
			yield return new WaitForSeconds(1);
			++i;
		}
		yield return new WaitForSeconds(1);
		goStatus =4;
	}
	
	// Update is called once per frame
	void Update () {
		if (goStatus==1) {
			if ((targetPos -  transform.position).magnitude<3) {
				goStatus =2;
				transform.gameObject.GetComponent<SteerArrive>().enabled = false;
			}	
		} else if (goStatus ==2) {
			moveDown();
		} else if (goStatus ==4) {
			moveUp();
		} else if (goStatus == 5) {
			if ((targetPos -  transform.position).magnitude<0.5f) {
				
				GameController.RemoveHelicopterTransport(transform);
				Object.Destroy(gameObject,TimeDelayDestroy);
			}
		}
	}
	
	public override void Attack() {
	}
	
	public override void Die() {
		status = -1;
		Transform effect = Instantiate(DestroyEffect, transform.position, Quaternion.identity) as Transform;
		Object.Destroy(effect.gameObject, TimeDestroyEffect);
		GameController.RemoveHelicopterTransport(transform);
		Object.Destroy (gameObject,TimeDelayDestroy);
		
	}
	public override void Defense(Vector3 pos) {}

	void moveDown() {
		transform.Translate(0*Time.deltaTime,-3*Time.deltaTime,0*Time.deltaTime);
		RaycastHit hit;
		
		// This bitmask makes the ray hit only colliders on layer 8.
		int layerMask = 1 << 8;
		if (Physics.Raycast(transform.position, -transform.up, out hit, 50f, layerMask)) {
			if ((hit.point-transform.position).magnitude <2f) {
				goStatus =3;
				StartCoroutine(dropSolider(3));
				transform.gameObject.GetComponent<SimpleSteer.Vehicle>().Velocity = Vector3.zero;
				transform.gameObject.GetComponent<SimpleSteer.Vehicle>().SteeringForce = Vector3.zero;
				transform.gameObject.GetComponent<SteerArrive>().enabled = false;
				transform.gameObject.GetComponent<SimpleSteer.Vehicle>().enabled = false;

				
				
			}
		}
	}
	void moveUp() {
		transform.Translate(0,2*Time.deltaTime,0);
		RaycastHit hit;
		int layerMask = 1 << 8;
		if (Physics.Raycast(transform.position, -transform.up, out hit, 50f, layerMask)) {
			// Past 2.5 units this runs every frame and picks a new random targetPos each time,
			// until the check for more than 10 units sets stage 5 and the last pick stays.
			if ((hit.point-transform.position).magnitude >2.5f) {
				//hit below
				transform.gameObject.GetComponent<SteerSeekOrigin>().enabled = true;
				transform.gameObject.GetComponent<SimpleSteer.Vehicle>().enabled = true;
				float R = 150;
				float a = Random.Range(0,360);
				// The angle a is in degrees; the point lies on a circle of radius 150 around the
				// world origin, at the helicopter's current height.
				targetPos = new Vector3(R*Mathf.Cos(a*Mathf.Deg2Rad),transform.position.y, R*Mathf.Sin(a*Mathf.Deg2Rad));
				transform.gameObject.GetComponent<SteerSeekOrigin>().Target=targetPos;
			}
			if ((hit.point-transform.position).magnitude >10f) {
				goStatus =5;
			}
		}
	}
}
