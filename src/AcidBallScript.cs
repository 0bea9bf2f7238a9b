/*
 * Spawns an acid splatter at the ball's position and rotation on every collision it takes part in.
 */
using System;
using UnityEngine;

[Serializable]
public class AcidBallScript : MonoBehaviour
{
	public Transform acidSplatter;
	
	public AcidBallScript ()
	{
	}
	
	public virtual void OnCollisionEnter ( Collision hit )
	{
		UnityEngine.Object.Instantiate(this.acidSplatter, this.transform.position, this.transform.rotation);
	}
}
