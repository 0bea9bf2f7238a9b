/*
 * Destroys its game object timeOut seconds after it wakes, one second by default.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class DestoryAfterTime : MonoBehaviour
{
	public float timeOut = 1f;

	public virtual void Awake()
	{
		// timeOut is read only once here, so changing it later has no effect.
		Invoke("DestroyNow", timeOut);
	}

	public virtual void DestroyNow()
	{
		UnityEngine.Object.DestroyObject(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
