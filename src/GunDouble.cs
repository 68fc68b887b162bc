/*
 * Fires two projectiles from points 0.4 units to each side of the weapon along its right axis, and
 * parents a muzzle effect to the weapon at each of those points. Each shot is aimed 0.2 units to
 * its own side of whatever the camera ray hits, so the two shots converge inward but land 0.4
 * units apart.
 */
using UnityEngine;
public class GunDouble : Weapon {

	public override void Fire() {
		RaycastHit hit;
		Vector3 tmp,tmp2;
		if (Physics.Raycast (myCamera.position, myCamera.forward, out hit,300)) {
			Debug.DrawLine (transform.position, hit.point, Color.red);
			tmp = (hit.point + transform.right*0.2f - (transform.position + transform.right*0.4f) ).normalized;
			tmp2 = (hit.point - transform.right*0.2f - (transform.position - transform.right*0.4f) ).normalized;
		} else {
			// If nothing is hit within 300 units, both shots fly parallel along the camera's
			// forward direction.
			tmp=myCamera.forward;
			tmp2=myCamera.forward;
			Debug.DrawRay (transform.position, tmp, Color.red);
		}
		Transform ammo = Instantiate (prefabAmmo, transform.position+transform.right*0.4f,Quaternion.identity) as Transform;
		ammo.forward = tmp;
		ammo.rigidbody.AddForce(tmp*force);
		ammo.tag = "Ammo";
		
		Transform dFire = Instantiate (prefabEffect, transform.position+transform.right*0.4f,Quaternion.identity) as Transform;
		dFire.parent=transform;
		
		Transform ammo2 = Instantiate (prefabAmmo, transform.position-transform.right*0.4f,Quaternion.identity) as Transform;
		ammo2.forward = tmp2;
		ammo2.rigidbody.AddForce(tmp2*force);
		ammo2.tag = "Ammo";
		
		Transform dFire2 = Instantiate (prefabEffect, transform.position-transform.right*0.4f,Quaternion.identity) as Transform;
		dFire2.parent=transform;
	}
	public override void FireContinuous() {
		
	}
}
