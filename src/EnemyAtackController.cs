/*
 * Turns a soldier toward a fixed target point and fires bullet prefabs at it on a timer. The
 * interval and the spawn point come from the fireMode of the SoldierController on the same object,
 * which must be present.
 */
using UnityEngine;

public class EnemyAtackController : MonoBehaviour
{
	public Transform PrefabBullet;
	int state = 0;
	public Vector3 target = new Vector3(0, 1.5f, 0);
	public float force = 0.1f;
	void Start()
	{

	}
	float pickTime = 0.5f;
	float timeFire = 0.2f;
	// Update is called once per frame
	void Update()
	{
		timeFire -= Time.deltaTime; //automate time

		Vector3 direction = target - transform.position;
		direction = direction.normalized;
		// Dropping y keeps the soldier upright, so its facing turns only about the vertical axis.
		direction.y = 0;
		transform.forward = direction;
		if (timeFire < 0) {
			state = 1;
			// fireMode is read on every shot, so a change applies to the next one. Mode 0 fires
			// every 0.3 s from higher up; any other mode fires every 0.5 s from lower down.
			int fireMode = gameObject.GetComponent<SoldierController> ().fireMode;
			Vector3 instantiatePosition;
			// Unlike the facing, the bullet's direction keeps its vertical part, so it travels
			// straight at the target.
			Vector3 forward = -(transform.position - target).normalized;
			if (fireMode == 0) {
				timeFire = 0.3f;
				instantiatePosition = transform.position + Vector3.up * 0.5f + forward * 0.3f + transform.right * 0.3f;
			} else {
				timeFire = 0.5f;
				instantiatePosition = transform.position - Vector3.up * 0.1f + forward * 0.25f + transform.right * 0.3f;
			}
			Transform instance = Instantiate (PrefabBullet, instantiatePosition, Quaternion.identity) as Transform;
			instance.forward = forward;
			//gan tag board cho enemy
			instance.gameObject.tag = "Board"; 
			instance.rigidbody.AddForce (forward * force);
		}

	}

}
