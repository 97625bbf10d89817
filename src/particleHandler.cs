/*
 * Flashes a particle renderer by setting its maximum particle size to 1.6, then shrinks it each
 * frame and disables the renderer near zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class particleHandler : MonoBehaviour {

	public ParticleRenderer obj;

	
	public void turnOn ()
	{
		obj.maxParticleSize = 1.6f;
		obj.enabled = true;
		// Stops a shrink already running, so a repeat call restarts from 1.6.
		StopAllCoroutines();
		
		StartCoroutine (decreaseSize());
	}
	
	IEnumerator decreaseSize ()
	{
		while(true)
		{
			obj.maxParticleSize = Mathf.Lerp(obj.maxParticleSize,0f,10 * Time.deltaTime);
			if(Mathf.Approximately(obj.maxParticleSize ,0f))
				break;
			else
				yield return null;
		}

		obj.enabled = false;
	}

	public void turnOff ()
	{
	}
}
