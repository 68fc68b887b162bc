/*
 * Animates an enemy tank's road wheels and sprockets from the rpm of the first wheel collider on
 * each side, kills the tank if it falls below a set height, and handles its death and hit effects.
 * Die and Defense override the Enemy base members, and Update calls Die itself for the fall case.
 */
using UnityEngine;


public class Tank : Vehicle 
{
	public WheelCollider[] WheelLs;
	public Transform[] WheelModelLs;
	public Transform[] SprocketL;
	public WheelCollider[] WheelRs;
	public Transform[] WheelModelRs;
	public Transform[] SprocketR;
	private float frontWheelRotationL;						//Rotation for wheels model
	private float frontWheelRotationR;						//Rotation for wheels model
	private float SprocketRotationL;						//Rotation for wheels model
	private float SprocketRotationR;						//Rotation for wheels model
	
	void Update () 
	{
		// timeToCheckPos is inherited, so the fall check runs once every 3 seconds instead of
		// every frame.
		timeToCheckPos -= Time.deltaTime;
		if (timeToCheckPos<0)
		{
			timeToCheckPos = 3;
			// A tank below y = -20 is killed, and that also awards score.
			if (transform.position.y < -20)
			{
				Die();
			}
		}
		
		float dt = Time.deltaTime;
		
		//Rotate front wheel
		frontWheelRotationL = Mathf.Repeat(frontWheelRotationL + 2.5f * dt * WheelLs[0].rpm / 3 * 360 / 60, 360);
		// Sprockets turn twice as fast as the wheels, and both angles wrap into 0..360 with
		// Mathf.Repeat. For example, with rpm 60 and dt 0.02 the wheels gain 2.5*0.02*20*6 = 6
		// degrees and the sprockets gain 12.
		SprocketRotationL = Mathf.Repeat(SprocketRotationL + 5f * dt * WheelLs[0].rpm / 3 * 360 / 60, 360);
		for (int i=0; i<WheelModelLs.Length; i++)
			WheelModelLs[i].localRotation = Quaternion.Euler(0, frontWheelRotationL, 0); 
		for (int i=0; i<SprocketL.Length; i++)
			SprocketL[i].localRotation = Quaternion.Euler(0, SprocketRotationL, 0); 
		
		// The right side uses WheelRs[0], so each side spins on its own when the tank turns. Both
		// collider arrays need at least one element.
		frontWheelRotationR = Mathf.Repeat(frontWheelRotationR + 2.5f * dt * WheelRs[0].rpm / 3 * 360 / 60, 360);
		SprocketRotationR = Mathf.Repeat(SprocketRotationR + 5f * dt * WheelRs[0].rpm / 3 * 360 / 60, 360);
		for (int i=0; i<WheelModelRs.Length; i++)
			WheelModelRs[i].localRotation = Quaternion.Euler(0, frontWheelRotationR, 0); 
		for (int i=0; i<SprocketR.Length; i++)
			SprocketR[i].localRotation = Quaternion.Euler(0, SprocketRotationR, 0); 
	}
	
	public override void Attack()
	{
		 
	}
	
	public override void Die()
	{
		// Each death adds 30 to the shared score before the object is scheduled for removal.
		InputController.Score += 30;
		//Reduce the HP of player 
		CalculateHP(5);
		
		// status is set to -1 and the object stays in the scene with this value until
		// TimeDelayDestroy runs out.
		status = -1;
		//Show effect
		Transform clone = Instantiate(DestroyEffect, transform.position, Quaternion.identity) as Transform;
		// The effect instance is destroyed on its own timer, separate from the tank's delay.
		Destroy(clone.gameObject, TimeDestroyEffect);
		
		//Remove target
		GameController.RemoveTank(transform);
		
		//Destroy OBJ after delay time
		Destroy(gameObject, TimeDelayDestroy);
	}
	
	public override void Defense(Vector3 pos)
	{
		//Show Effect impact cua bullet
		Transform clone = Instantiate(DefEffect, pos, Quaternion.identity) as Transform;
		// Each hit spawns an impact effect at the hit point that lasts one second.
		Destroy(clone.gameObject, 1);
	}
}
