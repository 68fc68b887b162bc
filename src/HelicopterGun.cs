/*
 * Helicopter enemy with no attack or defense behaviour of its own. Die adds 50 to the score, calls
 * CalculateHP(10), sets status to -1, plays a timed destroy effect, unregisters the helicopter and
 * destroys it after a delay.
 */
using UnityEngine;
using SimpleSteer;

public class HelicopterGun : Vehicle {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void Attack() {
	}
	
	public override void Die() {
		InputController.Score += 50;
		CalculateHP(10);
		status = -1;
		Transform effect = Instantiate(DestroyEffect, transform.position, Quaternion.identity) as Transform;
		Object.Destroy(effect.gameObject, TimeDestroyEffect);
		GameController.RemoveHelicopter(transform);
		Object.Destroy (gameObject,TimeDelayDestroy);
		
	}
	public override void Defense(Vector3 pos) {}
	
}
