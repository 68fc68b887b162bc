/*
 * Base for fired rounds: switches on the light effect only in night mode, and removes the round
 * after timeLife seconds whether or not it hit anything.
 */
using UnityEngine;

public abstract class Ammo : MonoBehaviour {
	
	public Transform explosionEffect;
	public Transform explosionEffectWater;
	
	public Transform lighEffect;

	/// <summary>
	/// Layer mask selecting only layer 9, the layer Bullet treats as enemies.
	/// </summary>
	protected int LayersChecked = 1 << 9;

	public float TimeExplosionEffect = 3;
	[SerializeField] float timeLife = 3;
	
	public int atk = 1;

	// Use this for initialization
	void Start () {

		if(lighEffect != null && GameController.IsNightMode == 1){
			lighEffect.gameObject.SetActive(true);
		}

		Destroy(gameObject, timeLife);
	}
}
