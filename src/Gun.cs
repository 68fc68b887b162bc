/*
 * Fires a projectile from the gun toward whatever the camera's centre ray hits within 300 units,
 * or along the camera's view when nothing is hit, then spawns a muzzle effect attached to the gun.
 */
using UnityEngine;

public class Gun : Weapon {

	public override void Fire() {
		RaycastHit hit;
		Vector3 dir;
		
	    if (Physics.Raycast(myCamera.position, myCamera.forward, out hit, 300)) {
	        Debug.DrawLine (transform.position, hit.point, Color.red);
			dir = (hit.point - transform.position).normalized;
	    } else {
			dir = myCamera.forward;
	    	Debug.DrawRay (transform.position, dir, Color.red);
		}
		
		Transform ammoInstance = (Transform) Instantiate(prefabAmmo, transform.position, Quaternion.identity);
		ammoInstance.forward = dir;
		ammoInstance.rigidbody.AddForce(dir * force);

		ammoInstance.tag = "Ammo";

		Transform effectInstance = (Transform) Instantiate(prefabEffect, transform.position, Quaternion.identity);
		effectInstance.parent = transform;
	}
	
	public override void FireContinuous() {
		
	}
}
