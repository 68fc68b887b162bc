/*
 * Enemy boat that removes itself once it has sunk below y = -20, checked every three seconds, and
 * in dying scores for the player.
 */
using UnityEngine;

public class Boat : Vehicle {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//check position
		timeToCheckPos -= Time.deltaTime;
		if( timeToCheckPos < 0 ){
			// Re-arms the three-second check, so the depth test does not run every frame.
			timeToCheckPos = 3;
			//thap qua -20 thi bien mat
			if(transform.position.y < -20){
				Die();
			}
		}
	}
	
	public override void Attack (){
		
	}
	
	public override void Die (){
		// Every death adds 50 to the score, sinking included.
		InputController.Score += 50;
		CalculateHP(5);
		status = -1;
		Transform effect = Instantiate( DestroyEffect, transform.position, Quaternion.identity) as Transform;
		Destroy ( effect.gameObject, TimeDestroyEffect );
		
		// Taken off GameController's boat list at once, although the object itself lingers for
		// TimeDelayDestroy seconds.
		GameController.RemoveBoat(this.transform);
		
		Destroy ( gameObject, TimeDelayDestroy );
	}
	
	public override void Defense ( Vector3 pos  ){
		
	}
}
