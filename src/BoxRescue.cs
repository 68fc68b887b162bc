/*
 * Base for supply crates. Any collision or trigger destroys the crate's parent object. Only a
 * trigger by something tagged Ammo, such as the player's cannon shells, applies the subclass's
 * Recovery, refreshes the weapon counts and shows a short effect.
 */
using UnityEngine;

public abstract class BoxRescue : MonoBehaviour {
	public Transform parent;
	public int recoveryValue;

	public Transform effect;

	// Use this for initialization
	void Start () {
		
	}

	void OnCollisionEnter(Collision collision) {

		Debug.Log("BoxRescue OnCollisionEnter "+ collision.gameObject.tag);
		
		Destroy ( parent.gameObject);
	}

	void OnTriggerEnter(Collider orther){
		Debug.Log("BoxRescue OnTriggerEnter " + orther.gameObject.tag);
		
		// Destroy takes effect at the end of the frame, so the reward and effect below still run.
		Destroy ( parent.gameObject);
		if(orther.gameObject.tag == "Ammo"){
			Recovery();
			WeaponController.UpdateAmmoNumber();

			Transform effect_ = Instantiate( effect, transform.position, Quaternion.identity) as Transform;
			// The pickup effect is removed after 2 seconds.
			Destroy(effect_.gameObject, 2);
		}
	}

	public abstract void Recovery();
}
