/*
 * Missile crate: when shot, adds its recoveryValue to the missile count.
 */
using UnityEngine;

public class BoxMissile : BoxRescue {

	public override void Recovery(){
		GameController.MissileNumberValue += recoveryValue;
	}
}
