/*
 * Fires one cannon shell toward whatever lies under the camera's view. It casts a 300-unit ray
 * along the camera's forward and aims from the gun toward the hit point, so shells meet where the
 * player looks despite the gun's offset. With no hit, it fires parallel to the camera. The shell
 * is tagged Ammo so crates count it and other rounds ignore it.
 */
using UnityEngine;

public class Cannon : Weapon {
	
	public override void Fire ()
	{
		// Get direction by camera
		RaycastHit hitCast;
		Vector3 dir;
		if(Physics.Raycast(myCamera.position,myCamera.forward, out hitCast,300)){
			
			Debug.DrawLine(transform.position, hitCast.point, Color.red);
			
			dir = (hitCast.point - transform.position).normalized;
		}else{
			dir = myCamera.forward;
			Debug.DrawRay(transform.position, dir, Color.red);
		}
		
		// Spawned 0.1 units in front of the muzzle.
		Transform ammo = Instantiate(prefabAmmo, transform.position + transform.forward*0.1f , Quaternion.identity) as Transform;
		ammo.forward = dir;
		ammo.rigidbody.AddForce( dir * force);
		ammo.tag = "Ammo";
		
		Transform effect = Instantiate(prefabEffect, transform.position -transform.up *0 , Quaternion.identity) as Transform;
		// Parenting the muzzle effect makes it move with the gun.
		effect.parent = transform;
	}
	
	public override void FireContinuous (){}
}
