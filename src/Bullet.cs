/*
 * Handles a round entering a trigger. Other rounds and Board-tagged objects are passed through.
 * Land and water each show their own impact effect for one second and end the round. Hitting layer
 * 9 damages the Enemy component, if there is one, by atk and ends the round. Anything else is
 * ignored, and Ammo's lifetime timer removes the round later.
 */
using UnityEngine;

public class Bullet : Ammo {

	void OnTriggerEnter(Collider orther) {

		if(orther.gameObject.tag == "Ammo"){
			return;
		}

		if(orther.gameObject.tag == "Board"){
			return;
		}


		if(orther.gameObject.tag == "Land"){			
			Transform fireImpact = Instantiate(explosionEffect, transform.position, Quaternion.identity) as Transform;
			Destroy(fireImpact.gameObject, 1);

			Destroy (gameObject);
			return;
		}
		
		if(orther.gameObject.tag == "Water"){			
			Transform fireImpact = Instantiate(explosionEffectWater, transform.position, Quaternion.identity) as Transform;
			Destroy(fireImpact.gameObject, 1);
			
			Destroy (gameObject);
			return;
		}

		// Layer 9 is the same layer Ammo's LayersChecked mask selects.
		if(orther.gameObject.layer == 9){

			Enemy _Enemy = orther.transform.GetComponent<Enemy>();
			if(_Enemy != null ){
				_Enemy.Damage(transform, atk);
			}

			Destroy (gameObject);
			return;
		}
	}

}
