/*
 * Tests three components outside any scene by building GameObjects by hand: the trailer hitch, the
 * wagon's unload timer and touch steering. Update and trigger methods are called directly, with
 * Time.deltaTime and Input.touches set beforehand. Each test starts with an empty scene list and
 * no touches.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the stand-ins' static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NewClassesTests
{
	public NewClassesTests()
	{
		// Scene objects and touches are static, so they are cleared before each test so that one
		// test's objects are not found in the next.
		GameObject.sceneObjects = new List<GameObject>();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Builds a Tractor body with a Rigidbody and a tagged Hitch child, and returns the child's
	/// collider, whose attachedRigidbody is the body's.
	/// </summary>
	static BoxCollider Hitch(string tag)
	{
		GameObject body = new GameObject("Tractor");
		body.AddComponent<Rigidbody>();
		GameObject hitch = new GameObject("Hitch") { tag = tag };
		hitch.transform.parent = body.transform;
		return hitch.AddComponent<BoxCollider>();
	}

	[Fact]
	public void HitchAttachesTheTrailerOnceAndJoinsTheJoint()
	{
		GameObject trailer = new GameObject("Trailer");
		attachTrailer attach = trailer.AddComponent<attachTrailer>();
		attach.trailerJoint = trailer.AddComponent<HingeJoint>();

		// A hitch without the TractorHitch tag is ignored.
		attach.OnTriggerEnter(Hitch("Untagged"));
		Assert.False(attach.isAttached);
		BoxCollider first = Hitch("TractorHitch");
		attach.OnTriggerEnter(first);
		// A second tagged hitch arrives after attaching, so the joint must keep the first body.
		attach.OnTriggerEnter(Hitch("TractorHitch"));

		Assert.True(attach.isAttached);
		Assert.Same(first.attachedRigidbody, attach.trailerJoint.connectedBody);
	}

	[Fact]
	public void WagonSetsParkedOnlyOnceItsUnloadingTimeHasRun()
	{
		wagonEmptyScript wagon = new GameObject("Trailer").AddComponent<wagonEmptyScript>();
		wagon.ingame = new GameObject("GUI").AddComponent<ingameGUI>();
		// With deltaTime 1, each Update stands for one second.
		Time.deltaTime = 1;
		wagon.Update();
		wagon.unloadNow = true;
		// A timeScale of 0 stops the timer, so ten updates still leave the wagon unparked.
		wagon.timeScale = 0;
		for (int i = 0; i < 10; i++)
			wagon.Update();
		Assert.False(wagon.ingame.parked);

		wagon.timeScale = 1;
		// At scale 1, four one-second updates are too few and the fifth sets parked.
		for (int i = 0; i < 4; i++)
			wagon.Update();
		Assert.False(wagon.ingame.parked);
		wagon.Update();
		Assert.True(wagon.ingame.parked);
	}

	[Fact]
	public void TouchOnTheSteeringControlTurnsTheFrontWheels()
	{
		GameObject tractor = new GameObject("Tractor");
		tractor.AddComponent<Rigidbody>();
		DriveScript drive = tractor.AddComponent<DriveScript>();
		drive.FrontLeftWheel = tractor.AddComponent<WheelCollider>();
		drive.FrontRightWheel = tractor.AddComponent<WheelCollider>();
		drive.BackLeftWheel = tractor.AddComponent<WheelCollider>();
		drive.BackRightWheel = tractor.AddComponent<WheelCollider>();
		drive.GearRatio = new float[] { 4 };
		drive.exhaustParticle = tractor.AddComponent<ParticleSystem>();
		GameObject control = new GameObject("SteeringControl");
		drive.steeringInput = control.AddComponent<TouchSteering>();
		drive.steeringInput.steeringControl = control.AddComponent<GUITexture>();
		// The inset spans x 100 to 300 and y 0 to 100.
		drive.steeringInput.steeringControl.pixelInset = new Rect(100, 0, 200, 100);

		// The steering input reads the touch before drive.Update applies it; x 250 inside the
		// inset yields 20 degrees on both front wheels.
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(250, 50) } };
		drive.steeringInput.Update();
		drive.Update();
		Assert.Equal(20, drive.FrontLeftWheel.steerAngle, 3);
		Assert.Equal(20, drive.FrontRightWheel.steerAngle, 3);

		// x 350 lies outside the inset, so the steer angle falls back to 0.
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(350, 50) } };
		drive.steeringInput.Update();
		drive.Update();
		Assert.Equal(0, drive.FrontLeftWheel.steerAngle);
	}
}
