/*
 * Fades the attached Light so its intensity drops by 1 over timeLife seconds, and destroys the
 * object when that time is up.
 */
using UnityEngine;

public class TimerLight : MonoBehaviour 
{
	private Light light;
	[SerializeField]
	private float timeLife = 1f;
	
	void Start () 
	{
		light = this.gameObject.GetComponent<Light>();
		Destroy(gameObject, timeLife);
	}
	
	void Update () 
	{
		light.intensity -= 1 * Time.deltaTime / timeLife;
	}
}
