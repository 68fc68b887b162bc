/*
 * Bullet crate: when shot, adds its recoveryValue to the bullet count.
 */
using UnityEngine;

public class BoxBullet : BoxRescue {

	public override void Recovery(){
		GameController.BulletNumberValue += recoveryValue;
	}
}
