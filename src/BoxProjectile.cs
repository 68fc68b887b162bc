/*
 * Projectile crate: adds recoveryValue to the projectile count when shot.
 */
using UnityEngine;

public class BoxProjectile : BoxRescue {

	public override void Recovery(){
		GameController.ProjectileNumberValue += recoveryValue;
	}
}
