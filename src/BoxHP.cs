/*
 * Health crate: adds recoveryValue to HP, then updates the player's health display.
 */
using UnityEngine;

public class BoxHP : BoxRescue {

	public override void Recovery(){
		GameController.HP += recoveryValue;
		InputController.SetHPPlayerValue(GameController.HP);
	}
}
