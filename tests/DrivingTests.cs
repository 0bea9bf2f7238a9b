/*
 * Checks that the car scripts turn the Vertical and Horizontal axes into front wheel torque and
 * steering, lower the centre of mass, set a drag that depends on speed, spin the wheel meshes and
 * switch the ram collider. LoadCar builds the APC with its wheel colliders, wheel meshes and ram
 * box as children.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : EngineTest
{
	Car car;

	void LoadCar()
	{
		Load(() =>
		{
			car = Add<Rigidbody>("APC", "Player").gameObject.AddComponent<Car>();
			car.wheelSpinSpeed = 250;
			car.FrontLeftWheel = Add<WheelCollider>("FL", parent: car.transform);
			car.FrontRightWheel = Add<WheelCollider>("FR", parent: car.transform);
			car.FrontLeftWheelObj = Make("FLMesh", parent: car.transform).transform;
			car.FrontRightWheelObj = Make("FRMesh", parent: car.transform).transform;
			car.BackLeftWheelObj = Make("BLMesh", parent: car.transform).transform;
			car.BackRightWheelObj = Make("BRMesh", parent: car.transform).transform;
			car.RamCollider = Add<BoxCollider>("Ram", "RamCollider", car.transform).transform;
		});
	}

	[Fact]
	public void AxesDriveAndSteerTheFrontWheels()
	{
		LoadCar();
		car.rigidbody.velocity = new Vector3(0, 0, 50);
		Engine.Axes["Vertical"] = 0.5f;
		Engine.Axes["Horizontal"] = -1;
		Engine.Frame();
		Assert.Equal(-1.5f, car.rigidbody.centerOfMass.y);
		// Vertical 0.5 gives 300 here and SimpleCar's -1 gives -600, so torque is 600 per unit of
		// axis; Horizontal -1 gives -20 and 0.5 gives 10, which is 20 degrees per unit.
		Assert.Equal(300, car.FrontLeftWheel.motorTorque);
		Assert.Equal(300, car.FrontRightWheel.motorTorque);
		Assert.Equal(-20, car.FrontLeftWheel.steerAngle);
		Assert.Equal(-20, car.FrontRightWheel.steerAngle);
		// Drag of 0.2 at speed 50 and 0.1 at speed 25 both fit speed divided by 250.
		Assert.Equal(0.2f, car.rigidbody.drag, 3);
		foreach (var wheel in new[] { car.FrontLeftWheelObj, car.FrontRightWheelObj, car.BackLeftWheelObj, car.BackRightWheelObj })
			Assert.Equal(2.5f, wheel.eulerAngles.x, 2);
	}

	[Fact]
	public void TheSimpleCarDrivesTheSameWay()
	{
		SimpleCar simple = null;
		Load(() =>
		{
			simple = Add<Rigidbody>("APC").gameObject.AddComponent<SimpleCar>();
			simple.FrontLeftWheel = Add<WheelCollider>("FL", parent: simple.transform);
			simple.FrontRightWheel = Add<WheelCollider>("FR", parent: simple.transform);
		});
		simple.rigidbody.velocity = new Vector3(0, 0, 25);
		Engine.Axes["Vertical"] = -1;
		Engine.Axes["Horizontal"] = 0.5f;
		Engine.Frame();
		Assert.Equal(-1.5f, simple.rigidbody.centerOfMass.y);
		Assert.Equal(-600, simple.FrontRightWheel.motorTorque);
		Assert.Equal(10, simple.FrontLeftWheel.steerAngle);
		Assert.Equal(0.1f, simple.rigidbody.drag, 3);
	}

	[Fact]
	public void RamColliderIsOnOnlyWhileBothFrontWheelsHadOver19Torque()
	{
		LoadCar();
		GameObject ram = car.RamCollider.gameObject;
		Engine.Axes["Vertical"] = 1;
		// The ram stays off on the first frame and comes on with the second, following the torque
		// the wheels already had from the frame before.
		Engine.Frame();
		Assert.False(ram.active);
		Engine.Frame();
		Assert.True(ram.active);
		// 0.03 of Vertical is 18 torque, under 19, so the ram is still on this frame and goes off
		// on the next.
		Engine.Axes["Vertical"] = 0.03f;
		Engine.Frame();
		Assert.True(ram.active);
		Engine.Frame();
		Assert.False(ram.active);
		Engine.Axes["Vertical"] = 1;
		Engine.Frame();
		// Zeroing one wheel's torque between frames is enough to keep the ram off.
		car.FrontLeftWheel.motorTorque = 0;
		Engine.Frame();
		Assert.False(ram.active);
	}
}
