/*
 * Keeps the ball invisible for its first second. Any trigger it enters, at any time, destroys the
 * parent object.
 */
using UnityEngine;
using System.Collections;

public class BallRecovery : MonoBehaviour {

	public Transform parent;
	
	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer>().enabled = false;
		StartCoroutine(show());
	}

	void OnTriggerEnter(Collider orther){
		Debug.Log("BallRecovery OnTriggerEnter " + orther.gameObject.tag);
		
		Destroy ( parent.gameObject);
	}

	IEnumerator show(){
		yield return new WaitForSeconds(1);
		GetComponent<MeshRenderer>().enabled = true;
	}
}
