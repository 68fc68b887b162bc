/*
 * Drives a homing missile derived from Ammo. On Start it remembers its launch point, picks an
 * aircraft ahead if no target was given, shows its light in night mode and schedules its own
 * destruction after 10 seconds. Each frame it speeds up and flies forward. It steers toward the
 * target only after its first 2 units of flight, and drops the target for good once it leaves a
 * 20-degree cone. Hitting land, water or a layer-9 object spawns an explosion, damages soldiers in
 * a radius and destroys the missile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Missile: Ammo{
	

	public Transform target;
	public Vector3 startPos;
	/// <summary>
	/// Acceleration in speed per second; starting from 10, moveSpeed reaches about 20.02 after 2
	/// seconds.
	/// </summary>
	public float a = 5.01f;
	public float moveSpeed = 10f;


	/// <summary>
	/// Splash radius for OverlapSphere, editable in the inspector although private.
	/// </summary>
	[SerializeField]
	float destroyRange = 4f;

	void Start(){

		startPos = transform.position;
		if(target == null){
			findTarget();
		}

		if(lighEffect != null && GameController.IsNightMode == 1){
			lighEffect.gameObject.SetActive(true);
		}

		Destroy(gameObject, 10f);
	}

	void Update()
	{
		//for rpg
		moveSpeed = moveSpeed + a*Time.deltaTime;
		if(target != null){
			// findTarget runs only in Start, so a dropped target stays null. A target chosen
			// between 20 and 30 degrees off-axis is dropped on the first frame.
			if(Vector3.Angle(transform.forward, target.position - transform.position) > 20f){
				//mat goc, tro thanh full ammo
				target = null;
			}
		}

		// Flies straight while it has no target or is within 2 units of launch.
		if(target == null || (transform.position - startPos).magnitude < 2f){
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}else {
			Vector3 dir = target.position - transform.position;
			Quaternion rotateTo = Quaternion.LookRotation(dir);

			// Turning is capped at 90 degrees per second.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, rotateTo, 90f*Time.deltaTime);
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
	}


	void OnTriggerEnter(Collider orther){

		
		// Board contacts pass through without exploding.
		if (orther.gameObject.tag == "Board") {
			return;
		}


		if (orther.gameObject.tag == "Land" ||  orther.gameObject.tag == "Water" || orther.gameObject.layer == 9) {
				
			if(orther.gameObject.tag == "Land"){
				Transform boomEffect = Instantiate(explosionEffect, transform.position, Quaternion.identity) as Transform;
				Destroy(boomEffect.gameObject,TimeExplosionEffect);

			}else if(orther.gameObject.tag == "Water"){
				Transform boomEffect = Instantiate(explosionEffectWater, transform.position, Quaternion.identity) as Transform;
				Destroy(boomEffect.gameObject,1f);

			}else {
				Transform boomEffect = Instantiate(explosionEffect, transform.position, Quaternion.identity) as Transform;
				Destroy(boomEffect.gameObject,TimeExplosionEffect);
			}

			if(orther.gameObject.layer == 9){
				Enemy target = orther.transform.GetComponent<Enemy>();
				if(target != null)
					target.Damage(this.transform, atk);
				// Destroy takes effect at the end of the frame, so the splash damage below still
				// runs after a direct hit.
				Destroy(gameObject);
			}
			
			//Explosive attack
			Collider[] objs = Physics.OverlapSphere(this.transform.position, destroyRange, LayersChecked);
			for(int i = 0; i < objs.Length; i++){
				if(objs[i].transform.gameObject.tag == "Soldier"){
					Enemy target = objs[i].transform.GetComponent<Enemy>();
					if(target != null)
						target.Damage(this.transform, atk);
				}
			}

			Destroy(gameObject);
			return;
		}
	}

	void findTarget(){
		float minDistance = float.MaxValue;
		Transform tar = null;

		List<Transform> listObjects = new List<Transform>();
		List<Transform> air = GameController.ListHelicopter();
		List<Transform> jet = GameController.ListJet();
		List<Transform> airTransport = GameController.ListHelicopterTransport();

		foreach(Transform item in air){
			listObjects.Add(item);
		}
		foreach(Transform item in jet){
			listObjects.Add(item);
		}

		foreach(Transform item in airTransport){
			listObjects.Add(item);
		}

		for(int i = 0; 	i < listObjects.Count; i++){

			//neu obj khong trong vung 30 do thi bo qua
			if(listObjects[i] != null){
				if(Vector3.Angle(transform.forward, listObjects[i].transform.position - transform.position) < 30f){
					float dist = (listObjects[i].transform.position - transform.position).magnitude;
					// Ranks candidates by arc length, the angle in radians times distance, so a
					// close target slightly off-axis can beat a far one dead ahead. For example,
					// 10 degrees at 36 units gives 10·2π·36/360 ≈ 6.28.
					float dist2 = Vector3.Angle(transform.forward, listObjects[i].transform.position - transform.position)*2f*Mathf.PI*dist/360f;
					if(minDistance > dist2){
						minDistance = dist2;
						tar = listObjects[i];
					}
				}
			}
		}

		air = null;
		jet = null;
		airTransport = null;
		listObjects.Clear();
		listObjects = null;

		// The target is left unchanged when no candidate is inside the 30-degree cone.
		if(tar != null){
			target = tar;
		}
	}


	IEnumerator IEOnCast(){
		
		// Waits 0.1 seconds and does nothing else.
		yield return new WaitForSeconds(0.1f);
	}

	
	/// <summary>
	/// Sets the target directly; Update's 2-unit and 20-degree rules still apply to it.
	/// </summary>
	void addTarget(Transform other){	
		target = other;
	}
}
