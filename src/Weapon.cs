/*
 * Abstract base for player guns. It holds the ammo and effect prefabs, the camera, the launch
 * force and the firing status, and subclasses must implement single and continuous fire.
 */
using UnityEngine;


public abstract class Weapon : MonoBehaviour 
{
	public enum GunStatus {nonactive, shooting, continuous}

	public Transform prefabAmmo;
	public Transform prefabEffect;						
	protected float timeContinuous = 1f;				
	protected GunStatus status = GunStatus.nonactive;
	public Transform myCamera;						
	public float force;						

	public abstract void Fire();
	
	public abstract void FireContinuous();
}
