/*
 * Gives each instance's audio source a random pitch between 0.8 and 1.2 on Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioPitchRandomizer : MonoBehaviour
{
	public AudioPitchRandomizer ()
	{
	}
	
	public virtual void Awake ()
	{
		this.audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
	}
}
