/*
 * Each physics step, moves this object to the surface point under the mouse cursor and tilts it to
 * lie flat against that surface.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class CrosshairScript : MonoBehaviour
{
	public virtual void FixedUpdate()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo = default(RaycastHit);
		// The ray starts at the camera and reaches up to 1000 units. When nothing is hit, the
		// crosshair stays where it was.
		if (Physics.Raycast(Camera.main.transform.position, ray.direction, out hitInfo, 1000f))
		{
			Quaternion rotation = Quaternion.LookRotation(hitInfo.point - transform.position);
			transform.position = hitInfo.point;
			transform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
		}
	}

	public virtual void Main()
	{
	}
}
