/*
 * Turns this object smoothly toward the point where the mouse ray meets a horizontal plane at the
 * object's own height.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class FaceMouse : MonoBehaviour
{
	public float speed = 4f;

	public virtual void Update()
	{
		Plane plane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float enter = 0f;
		// The call returns false when the ray runs parallel to the plane or meets it behind the
		// camera, and the rotation is then left unchanged.
		if (plane.Raycast(ray, out enter))
		{
			Vector3 point = ray.GetPoint(enter);
			Quaternion targetRotation = Quaternion.LookRotation(point - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
		}
	}

	public virtual void Main()
	{
	}
}
