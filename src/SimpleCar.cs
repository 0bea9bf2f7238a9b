using UnityEngine;
[System.Serializable]

public class SimpleCar:MonoBehaviour{
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	private float EngineRPM = 0.0f;
	
	void Start () {
		// A low centre of mass keeps the vehicle upright.
		float yOffsetofCentre = -1.5f; //endless running science at work, put CoM at a weird place and the car stays upright..
		var fixCenterMass = rigidbody.centerOfMass;
		fixCenterMass.y = yOffsetofCentre;
		rigidbody.centerOfMass = fixCenterMass;
	
	}
	
	void Update () {
		// Drag grows with speed, e.g. 50 units/s gives 0.2.
		rigidbody.drag=rigidbody.velocity.magnitude/250; //stops the car going too fast
			FrontLeftWheel.motorTorque = EngineTorque * Input.GetAxis("Vertical");
		FrontRightWheel.motorTorque = EngineTorque * Input.GetAxis("Vertical");
		// Steering is limited to ±20 degrees.
		FrontLeftWheel.steerAngle = 20 * Input.GetAxis("Horizontal");
		FrontRightWheel.steerAngle = 20 * Input.GetAxis("Horizontal");
	}
}
