using UnityEngine;

public class DriveScript : MonoBehaviour
{
	// The wheels
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;

	// The gears
	public float[] GearRatio;
	public int CurrentGear;

	// Engine power
	public int gasInput;

	public bool brakeInput;

	// Control the steering wheel
	public TouchSteering steeringInput;

	public ingameGUI ingame;

	public ParticleSystem exhaustParticle;

	public float EngineTorque = 600.0f;
	public float BrakeTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	public float EngineRPM = 0.0f;

	public void Awake() // Called always
	{
		// Don't let the screen dim
		Screen.sleepTimeout = -1;
	}

	public void Start ()
	{
		// Puts the center of mass 2 units below the body origin so the tractor is less likely to
		// roll over.
		rigidbody.centerOfMass = new Vector3(0.0f, -2.0f, 0.0f);
	}

	public void Update ()
	{
		// Drag on the car body. More at high speeds.
		rigidbody.drag = rigidbody.velocity.magnitude / 20;
		
		// Get the average RPM of the front wheel
		// (RPM is Rotations Per Minute)
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		
		// Do we have to shift gears (look for gears that gives us higher torque/power)?
		ShiftGears();
		
		// Only the rear wheels are driven. With gasInput 1 and a ratio of 4, each gets 600/4 * -1
		// = -150 torque.
		BackLeftWheel.motorTorque = EngineTorque/GearRatio[CurrentGear] * -gasInput;
		BackRightWheel.motorTorque = EngineTorque/GearRatio[CurrentGear] * -gasInput;
		// The brake pedal brakes all four wheels.
		FrontLeftWheel.brakeTorque = FrontRightWheel.brakeTorque = BackLeftWheel.brakeTorque = BackRightWheel.brakeTorque = brakeInput ? BrakeTorque : 0;
		FrontLeftWheel.steerAngle = 40 * steeringInput.normalizedTurn;
		FrontRightWheel.steerAngle = 40 * steeringInput.normalizedTurn;

		// Gives 12 particles per second at 0 RPM and 10 at MaxEngineRPM (3000).
		exhaustParticle.emissionRate = (-EngineRPM / MaxEngineRPM + 6)*2;
	}

	// Any collision of the tractor's body fails the level.
	public void OnCollisionEnter (Collision collision)
	{
		ingame.hittedSomething = true;
	}

	/// <summary>
	/// Upshifting picks the lowest gear index that keeps front-left rpm times ratio below the
	/// maximum. Downshifting picks the highest index above the minimum. If no gear fits,
	/// CurrentGear is unchanged. GearRatio must be non-empty and contain CurrentGear.
	/// </summary>
	public void ShiftGears()
	{
		// this funciton shifts the gears of the vehcile, it loops through all the gears, checking which will make
		// the engine RPM fall within the desired range. The gear is then set to this "appropriate" value.
		int newGear;

		// Gear up
		if ( EngineRPM >= MaxEngineRPM )
		{
			newGear = CurrentGear;
			for ( int i = 0; i < GearRatio.Length; i ++ )
			{
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
				{
					newGear = i;
					break;
				}
			}
			CurrentGear = newGear;
		}

		// Gear down
		if ( EngineRPM <= MinEngineRPM )
		{
			newGear = CurrentGear;
			for ( int i = GearRatio.Length-1; i >= 0; i -- )
			{
				if ( FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM )
				{
					newGear = i;
					break;
				}
			}
			CurrentGear = newGear;
		}
	}
}
