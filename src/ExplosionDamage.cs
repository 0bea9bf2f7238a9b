/*
 * Destroys its game object in its first LateUpdate, so it lasts only about one frame.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class ExplosionDamage : MonoBehaviour
{
	public virtual void LateUpdate()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
