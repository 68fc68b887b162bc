/*
 * Resolves a projectile entering a trigger. It ignores boards and other ammo, spawns a land or
 * water effect, damages an Enemy struck directly on layer 9, then damages each Soldier-tagged
 * Enemy within destroyRange on LayersChecked and destroys itself. A water hit stops after the
 * splash effect and does no damage.
 */
using UnityEngine;

public class Projectile : Ammo {
	[SerializeField] private float destroyRange = 4f;
    // Neu dan va cham voi trigger
	void OnTriggerEnter (Collider orther) {
		// Returning here leaves the projectile alive, so it keeps flying through the object.
		if(orther.gameObject.tag == "Board") {
            return;
        }
        
        // Rocket tags each ammo it spawns "Ammo", so projectiles pass through one another here.
        if(orther.gameObject.tag == "Ammo") {
            return;
        }
        
        if (orther.gameObject.tag == "Land") {
            Transform newEffect = Instantiate(explosionEffect, transform.position, Quaternion.identity) as Transform;
            Destroy(newEffect.gameObject, TimeExplosionEffect);
		}
        else
        // Voi tru nuoc
        if (orther.gameObject.tag == "Water"){
            Transform newEffect = Instantiate(explosionEffectWater,transform.position, Quaternion.identity) as Transform;
            Destroy(newEffect.gameObject, 1f);
            Destroy(gameObject);
			return;
		}
        // Nha may
        else {
            Transform newEffect = Instantiate(explosionEffect, transform.position, Quaternion.identity) as Transform;
            Destroy (newEffect.gameObject, TimeExplosionEffect);
        }
		
		if(orther.gameObject.layer == 9) {
            // Gay sat thuong
            Enemy Target = orther.transform.GetComponent<Enemy>();
            if(Target != null) {
                Target.Damage(transform, atk);
            }
            Destroy(gameObject);
		}
        
        // Splash damage is checked in a sphere with a radius of 4 by default, using the
        // LayersChecked mask from Ammo.
        Collider[] colliders = Physics.OverlapSphere(transform.position, destroyRange, LayersChecked);
        for(int i = 0; i < colliders.Length; i++) {
            
            if(colliders[i].transform.gameObject.tag == "Soldier") {
                Enemy Target = colliders[i].transform.GetComponent<Enemy>();
                if(Target != null) {
                    Target.Damage(transform, atk);
                }
            }
        }
        
        Destroy(gameObject);
	}
}
