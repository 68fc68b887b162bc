/*
 * Handles the projectile landing. When its trigger meets a Land-tagged collider, it spawns an
 * effect, kills every Soldier-tagged collider on layer 9 within 4 units, then removes itself.
 */
using UnityEngine;
using SimpleSteer;

public class LuudanController : MonoBehaviour {

	public Transform effect;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider orther){
		if (orther.gameObject.tag == "Land") {
			GameObject eff = (Instantiate(effect, this.transform.position, Quaternion.identity) as Transform).gameObject;
			//xu ly enemy
			int layerMask = 1 << 9; //chi enemy moi object dc tao ra tu queue tag Soldier
			Collider[] objs = Physics.OverlapSphere(this.transform.position, 4f, layerMask);
			for(int i = 0; i < objs.Length; i++){
				if(objs[i].transform.gameObject.tag == "Soldier"){
					Transform Player = objs[i].transform.GetComponent<SoldierController>().Player;
					Player.animation.Play("diehard");

					// Retagging to Untagged stops a later blast from catching this soldier again
					// while its death animation plays. Its steering, radar, attack and controller
					// are switched off and its body is put to sleep.
					objs[i].transform.gameObject.tag = "Untagged";
					objs[i].transform.GetComponent<SimpleSteer.Vehicle>().enabled = false;
					objs[i].transform.GetComponent<Radar>().enabled = false;
					objs[i].transform.GetComponent<EnemyAtackController>().enabled = false;
					objs[i].transform.GetComponent<SoldierController>().enabled = false;
					objs[i].transform.GetComponent<Rigidbody>().Sleep();

					// The soldier leaves GameController's enemy list now, but its object lives 3
					// more seconds so the animation can play.
					GameController.RemoveEnemy(objs[i].transform);
					Destroy(objs[i].gameObject, 3f);
				}
			}

			// The effect lasts 1 second; the projectile itself goes at once.
			Destroy(eff, 1f);
			Destroy(gameObject);
		}
	}
}
