/*
 * Drives a car from the Vertical and Horizontal input axes through the two front wheel colliders.
 * It spins the four wheel meshes for show. It enables a ram collider only while both front wheels
 * are driving forward, which is what lets bugs be killed by ramming.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Car : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public Transform FrontLeftWheelObj;

	public Transform FrontRightWheelObj;

	public Transform BackLeftWheelObj;

	public Transform BackRightWheelObj;

	public Transform RamCollider;

	public float wheelSpinSpeed = 1f;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	private float EngineRPM;

	public virtual void Start()
	{
		// Lowering the centre of mass to 1.5 units below the body's origin makes the car harder to
		// tip over in turns.
		float centerOfMassY = -1.5f;
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = centerOfMassY;
		rigidbody.centerOfMass = centerOfMass;
	}

	public virtual void Update()
	{
		// Reads the torque set in the previous frame, because this frame's assignment comes below.
		// With EngineTorque 600, the Vertical axis must exceed 19 / 600, about 0.032, so reversing
		// never arms the ram.
		if (FrontRightWheel.motorTorque > 19f && FrontLeftWheel.motorTorque > 19f)
		{
			RamCollider.gameObject.SetActiveRecursively(true);
		}
		else
		{
			RamCollider.gameObject.SetActiveRecursively(false);
		}
		// Drag rises with speed: at 50 units per second it is 0.2, and at 100 units per second it
		// is 0.4.
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		FrontLeftWheel.motorTorque = EngineTorque * Input.GetAxis("Vertical");
		FrontRightWheel.motorTorque = EngineTorque * Input.GetAxis("Vertical");
		// Steering reaches at most 20 degrees either way at full Horizontal input.
		FrontLeftWheel.steerAngle = 20f * Input.GetAxis("Horizontal");
		FrontRightWheel.steerAngle = 20f * Input.GetAxis("Horizontal");
		// These rotations are only visual; they follow input, not the wheel colliders' actual
		// spin.
		FrontLeftWheelObj.transform.Rotate(new Vector3(1f, 0f, 0f) * Time.deltaTime * wheelSpinSpeed * Input.GetAxis("Vertical"));
		FrontRightWheelObj.transform.Rotate(new Vector3(1f, 0f, 0f) * Time.deltaTime * wheelSpinSpeed * Input.GetAxis("Vertical"));
		BackLeftWheelObj.transform.Rotate(new Vector3(1f, 0f, 0f) * Time.deltaTime * wheelSpinSpeed * Input.GetAxis("Vertical"));
		BackRightWheelObj.transform.Rotate(new Vector3(1f, 0f, 0f) * Time.deltaTime * wheelSpinSpeed * Input.GetAxis("Vertical"));
	}

	public virtual void Main()
	{
	}
}
