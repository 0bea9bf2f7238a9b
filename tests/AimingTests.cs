/*
 * Builds a level with ground, a main camera looking down at the origin, a turret, two crosshairs,
 * a mouse-facing object and two objects tied to the APC, with the mouse at the screen centre. The
 * tests then check where each script aims after a frame, and that a mouse ray that misses every
 * collider leaves the aim unchanged.
 */
using UnityEngine;
using Xunit;

public class AimingTests : EngineTest
{
	AimTurret turret;
	CrosshairScript crosshair;
	FaceMouse face;
	Crosshair gui;
	LockOntoObject rig;
	LockToYAxis level;

	// A camera 10 up and 10 back looks at the middle of a 20 wide ground whose top is at 0.
	public AimingTests()
	{
		Load(() =>
		{
			var ground = Add<BoxCollider>("Ground", "Solid").transform;
			(ground.position, ground.localScale) = (new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
			Camera camera = Add<Camera>("Camera", "MainCamera");
			camera.transform.position = new Vector3(0, 10, -10);
			camera.transform.LookAt(Vector3.zero);
			turret = Add<AimTurret>("Turret");
			turret.transform.position = new Vector3(0, 2, 5);
			crosshair = Add<CrosshairScript>("Crosshair3D");
			face = Add<FaceMouse>("Face");
			face.transform.position = new Vector3(3, 1, 0);
			face.speed = 50;
			gui = Add<Crosshair>("Crosshair");
			gui.crosshairTexture = new Texture2D(32, 32);
			var apc = Make("APC", "Player").transform;
			(apc.position, apc.eulerAngles) = (new Vector3(4, 1, 7), new Vector3(10, 50, 5));
			rig = Add<LockOntoObject>("Rig");
			level = Add<LockToYAxis>("Level");
			level.APC = apc;
			level.transform.eulerAngles = new Vector3(0, 30, 0);
		});
		// (400, 300) is the centre of the 800 by 600 Screen, so ScreenPointToRay gives the local
		// direction (0, 0, 1), which is the camera's own forward, and that ray meets the ground
		// top at the origin.
		Engine.MousePosition = new Vector3(400, 300, 0);
	}

	/// <summary>
	/// Vectors count as equal when they are less than 0.01 apart.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

	[Fact]
	public void TurretCrosshairsAndCameraFollowTheMouseAndThePlayer()
	{
		Engine.Frame();
		// The turret at (0, 2, 5), aiming at the origin, points along (0, -2, -5).
		Near(new Vector3(0, -2, -5).normalized, turret.transform.forward);
		Near(Vector3.zero, crosshair.transform.position);
		Near(Vector3.up, crosshair.transform.rotation * Vector3.up);
		// The mouse ray meets the plane at the height 1 of FaceMouse at (0, 1, -1).
		Near(new Vector3(-3, 0, -1).normalized, face.transform.forward);
		Near(new Vector3(4, 1, 7), rig.transform.position);
		// The APC's tilts of 10 and 5 are expected to be copied, while the object's own turn of 30
		// about the vertical is kept.
		Near(new Vector3(10, 30, 5), level.transform.eulerAngles);
		// A 32 by 32 texture centred on the mouse: 400 - 16 = 384 and 300 - 16 = 284.
		Assert.Equal(new Rect(384, 284, 32, 32), gui.position);
		Assert.Contains(Engine.Gui, g => g.Kind == "DrawTexture" && g.Rect.Equals(gui.position));
	}

	[Fact]
	public void MouseRayThatHitsNothingLeavesTheAimAsItWas()
	{
		Engine.Frame();
		Quaternion aim = turret.transform.rotation;
		// At y = 599 the ray tilts up by almost the full 30 degree half view, so from the camera's
		// 45 degree downward look it drops only about 15 degrees. From height 10 it would reach
		// height 0 near z = 27, past the ground's far edge at z = 10, so it hits nothing.
		Engine.MousePosition = new Vector3(400, 599, 0);
		Engine.Frames(2);
		Assert.Equal(aim, turret.transform.rotation);
		Near(Vector3.zero, crosshair.transform.position);
	}
}
