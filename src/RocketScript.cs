/*
 * Spawns an explosion at each contact point of a rocket's collision and then destroys the rocket.
 * Before the destroy, Kill stops the child particle emitter and detaches all children, so they are
 * not removed along with it.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketScript : MonoBehaviour
{
	public GameObject playerExplosion;

	public virtual void OnCollisionEnter(Collision hit)
	{
		foreach (ContactPoint contactPoint in hit.contacts)
		{
			UnityEngine.Object.Instantiate(playerExplosion, contactPoint.point, base.transform.rotation);
			Kill();
		}
	}

	public virtual void Kill()
	{
		ParticleEmitter particleEmitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (particleEmitter)
		{
			particleEmitter.emit = false;
		}
		base.transform.DetachChildren();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
