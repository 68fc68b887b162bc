using UnityEngine;

public class RotateSelfX : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(1, 0, 0), Time.deltaTime * 1440);    
	}
}
