using UnityEngine;

public class LightSetup : MonoBehaviour {
	public Transform lighEffect;
	// Use this for initialization
	void Start () {
		// nightMode
		if (GameController.IsNightMode == 1) {
			lighEffect.gameObject.SetActive (true);
		}
	}
}
