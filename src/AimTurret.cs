/*
 * Each physics step, casts a ray from the main camera through the mouse cursor up to 1000 units
 * and turns the turret to face the hit point.
 */
using System;
using UnityEngine;

[Serializable]
public class AimTurret : MonoBehaviour
{
	public float damping;
	
	public AimTurret ()
	{
		this.damping = 6f;
	}
	
	public virtual void FixedUpdate ()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = default(RaycastHit);
		// On a miss the turret keeps its last orientation.
		if (Physics.Raycast(Camera.main.transform.position, ray.direction, out hit, 1000f))
		{
			Quaternion rotation = Quaternion.LookRotation(hit.point - this.transform.position);
			this.transform.LookAt(hit.point);
		}
	}
}
