/*
 * Turns off emission on every child particle system as soon as the object wakes, then a coroutine
 * waits one frame before turning emission back on and playing each system with its children.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	// A bug magically fixing thread crashes is either playing the particle on
	// next frame, or assigning a PS scale != 1. We chose to delay play to the
	// next frame.
	
	ParticleSystem[] systems;

	void Awake()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
            ps.enableEmission = false;
		}
		
		// The string form needs the method name to match WaitFrame exactly, or the systems stay
		// silent.
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;
		
		foreach (ParticleSystem ps in systems)
		{
            ps.enableEmission = true;
            ps.Play(true);
        }
	}
}
