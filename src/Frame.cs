using System;
using UnityEngine;
// need these using statements to allow us to use another object's methods
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Frame : MonoBehaviour
{
	private Rigidbody2D rb2d;

	private float XpPrevious;
	private bool XpPreviousValid;
	private bool OnFirstFrame;
	private float RepositionXOffset;
	private float RepositionYOffset;
	private bool AtEnd;
	private bool HasStoppedForEnd;
	private bool HasCrashedIntoSomething;
	private bool HasExploded;
	private bool componentFlyAwayBegun;
	private float LastKnownRotation;
	private bool isInAir;
	private bool[] wasInAir;
	public ParticleSystem exhaustFumes;
	private ParticleSystem.EmissionModule emissionModule;
	public Sprite[] BikeFrameAnimFrames;
	private WheelJoint2D[] wheelJoints;
	private JointMotor2D motorRear;
	private JointMotor2D motorFront;
	private int curFrameType;
	private const int WAS_IN_AIR_ARRAY_SIZE = 4;
	private int lastFrameRiderBoxColliderIdx;
	private Vector2 prevFrameFinalPosition;
	private Vector3 FrontWheelOffsetBeforeWheelieAdjust;
	private Vector3 RearWheelOffsetBeforeWheelieAdjust;
	private Vector3 FrontWheelOffsetAfterWheelieAdjust;
	private Vector3 RearWheelOffsetAfterWheelieAdjust;
	private Vector2 offsetToApplyToEntireBike;
	public static float WHEELIE_MAX_ANGLE = 70;
	private bool performingAerial;
	public static float AERIAL_BASE_TIME = 1.0f;
	private float aerialDirectionFract;
	private float aerialRotationCompleted;
	private float aerialTimeElapsed;
	private float aerialTotalTime;
	private int totalAerialsCompleted;
	// This arrangement is so that the higher the Number of Aerials you do
	// the more scoreValue is increased.
	public static int[] AERIAL_SCORE_INCREMENTED = { 3, 3, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14 };

	public static Vector2[] ExhaustPositionOffsets = { new Vector2(-0.65625f, -0.453125f), new Vector2(-0.734375f, -0.578125f), new Vector2(-0.8046875f, -0.1171875f), new Vector2(-0.859375f, 0f) };
	public static Vector2[] Frame3ExhaustPositionOffsets = { new Vector2(-0.78125f, 0.2109375f), new Vector2(-0.84375f, 0.1015625f), new Vector2(-0.890625f, -0.03125f), new Vector2(-0.9375f, -0.1640625f) };
	public static float[] ExhaustRotations = { 0f, 0f, -15f, -15f };
	public static float[] ExhaustBaseMultipliers = { 0.5f, 0.75f, 1.25f, 3f };
	public static Vector2[] RiderBoxColliderOffsets = { new Vector2(0f, 0.13f), new Vector2(0f, 0.13f), new Vector2(0f, 0.46f), new Vector2(0f, 0.33f) };
	public static Vector2[] RiderBoxColliderSizes = { new Vector2(0.66f, 0.69f), new Vector2(0.66f, 0.69f), new Vector2(0.47f, 0.69f), new Vector2(0.53f, 0.69f) };

	/// <summary>
	/// Called when [awake].
	/// </summary>
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

		if (Instance == this)
		{
			wheelJoints = gameObject.GetComponents<WheelJoint2D>();
			motorFront = wheelJoints[0].motor;
			motorRear = wheelJoints[1].motor;
			curFrameType = 0;
			exhaustFumes = GetComponentInChildren<ParticleSystem>();
			emissionModule = exhaustFumes.emission;
			lastFrameRiderBoxColliderIdx = -1;
			totalAerialsCompleted = 0;
			grassProperties = Resources.Load("Materials/GroundMaterials/Grass") as PhysicsMaterial2D;
			soilProperties = Resources.Load("Materials/GroundMaterials/Soil") as PhysicsMaterial2D;
			sandProperties = Resources.Load("Materials/GroundMaterials/Sand") as PhysicsMaterial2D;
			stoneProperties = Resources.Load("Materials/GroundMaterials/Stone") as PhysicsMaterial2D;
			brickProperties = Resources.Load("Materials/GroundMaterials/Brick") as PhysicsMaterial2D;
			snowProperties = Resources.Load("Materials/GroundMaterials/Snow") as PhysicsMaterial2D;
			iceProperties = Resources.Load("Materials/GroundMaterials/Ice") as PhysicsMaterial2D;
		}
	}

	// Start is called before the first frame update
	void Start()
	{
		//get the rigidbody
		rb2d = GetComponent<Rigidbody2D>();
		Transform tr;
		tr = GetComponent<Transform>();
		XpPrevious = 0;
		XpPreviousValid = false;
		RepositionXOffset = 0;
		RepositionYOffset = 0;
		// Instead of having a single collider and rigidbody for the whole front, like any game with primitive physics,
		// I wanted to give it a sense of mass being heavy or light depending on whether the back wheel or front wheel felt connected.
		// The rigidbody moves the frame for us with all the frame-driven collisions like with slopes and objects.
		// Then, it is also position-adjusted by the wheels so the two-stage positioning is required.
		//
		// We need to make the Frame's position adjusted so it lines up with its wheels.
		// Here, we anchor it so the back wheel is always the position.
		float curMasterScale = BikeMaster.Instance.GetMasterScale();
		float curRearWheelXOffsetFromFrame = tr.position.x;
		float curRearWheelOffsetBack = tr.position.x - 1.0f * curMasterScale;
		float curRearWheelPositionOnScreenIfCameraFixed = CameraPlacement.Instance.getViewVisibleLeftEdge() + (curRearWheelXOffsetFromFrame - curRearWheelOffsetBack) + 1.0f;
		float repositionXOffset = curRearWheelPositionOnScreenIfCameraFixed - curRearWheelXOffsetFromFrame;
		RepositionXOffset = repositionXOffset;
		RepositionYOffset = 0;
		tr.localScale = new Vector3(curMasterScale, curMasterScale, 1);

		OnFirstFrame = true;
		AtEnd = false;
		HasStoppedForEnd = false;
		HasCrashedIntoSomething = false;
		HasExploded = false;
		componentFlyAwayBegun = false;

		rb2d.freezeRotation = true;

		LastKnownRotation = 0;
		isInAir = false;
		wasInAir = new bool[WAS_IN_AIR_ARRAY_SIZE];
		for (int i = 0; i < WAS_IN_AIR_ARRAY_SIZE; i++)
			wasInAir[i] = false;

		prevFrameFinalPosition = new Vector2(0, 0);
		FrontWheelOffsetBeforeWheelieAdjust = new Vector3(0, 0, 0);
		RearWheelOffsetBeforeWheelieAdjust = new Vector3(0, 0, 0);
		FrontWheelOffsetAfterWheelieAdjust = new Vector3(0, 0, 0);
		RearWheelOffsetAfterWheelieAdjust = new Vector3(0, 0, 0);
		offsetToApplyToEntireBike = new Vector2(0, 0);

		requestingEndWheelieDust = false;

		performingAerial = false;
		aerialDirectionFract = 0;
		aerialRotationCompleted = 0;
		aerialTimeElapsed = 0;
		aerialTotalTime = 0;
		contactArray = new Collider2D[WheelFront.MAX_CONTACT_POINTS];
		for (int i = 0; i < WheelFront.MAX_CONTACT_POINTS; i++)
		{
			contactArray[i] = new Collider2D();
		}
		wheelieTimerOnFront = false;
		wheelieTimerOnRear = false;
		timeElapsedOnWheelieScorer = 0;
		numberOfTimeStepsWheelieHeld = 0;
		timeSinceOnGround = 0.0f;
		prevXVelocity = 0.0f;
		wheelsFractionalSpeed = 0;
		timeTillNextEngineSoundFX = 0;
		nearEnd = false;
	}

	public void copyCurrentPositionToPrevFramePos()
	{
		prevFrameFinalPosition.x = getXp();
		prevFrameFinalPosition.y = getYp();
	}

	public float getPrevFrameXp()
	{
		return prevFrameFinalPosition.x;
	}

	public float getPrevFrameYp()
	{
		return prevFrameFinalPosition.y;
	}

	public void setFrameImage(int pFrameType)
	{
		if (pFrameType < 0)
			return;
		if (pFrameType >= BikeFrameAnimFrames.Length)
			return;
		curFrameType = pFrameType;
		GetComponent<SpriteRenderer>().sprite = BikeFrameAnimFrames[pFrameType];
		// Set position of exhaust as we just switched frame type.
		maintainExhaustSmoke();
	}

	public void maintainExhaustSmoke()
	{
		if (curFrameType < 0)
			return;
		if (curFrameType >= BikeFrameAnimFrames.Length)
			return;
		if (curFrameType != 3)
		{
			exhaustFumes.GetComponent<Transform>().localPosition = new Vector3(ExhaustPositionOffsets[curFrameType].x, ExhaustPositionOffsets[curFrameType].y, 0);
		}
		else
		{
			// Frame type 3 picks one of four exhaust positions at random each call; Range(0, 3.9)
			// floored gives 0 to 3, matching the four entries in Frame3ExhaustPositionOffsets.
			int varType = (int)(Mathf.Floor(UnityEngine.Random.Range(0.0f,3.9f)));
			exhaustFumes.GetComponent<Transform>().localPosition = new Vector3(Frame3ExhaustPositionOffsets[varType].x, Frame3ExhaustPositionOffsets[varType].y, 0);
		}
		exhaustFumes.GetComponent<Transform>().localRotation = Quaternion.Euler(0, 0, ExhaustRotations[curFrameType]);
		float extraScale = ExhaustBaseMultipliers[curFrameType];
		// We take the wheel speed into account so that the emission rate is proportional to the speed.
		float rearSpeed = motorRear.motorSpeed;
		float frontSpeed = motorFront.motorSpeed;
		// The rate scales with the average commanded motor speed, not the measured speed, so it
		// reacts as soon as input changes the motors.
		float avgSpeed = ((rearSpeed + frontSpeed) / 2.0f);
		float maxSpeed = BikeConfigInfo.getMaxMotorSpeedAbsolute();
		float speedFraction = avgSpeed / maxSpeed;
		// With avgSpeed between -max and +max the fraction runs from -1 to 1, so after the
		// increment it is 0 to 2. For example, frame type 1 at half speed gives 0.75 * 15 * 5 =
		// 56.25 particles per unit time.
		speedFraction++;  // 0 to 2 now
		speedFraction *= 10;
		extraScale *= speedFraction;  // quite high at the max rate of change.
		// Make it not so fountain-like
		extraScale *= 5;
		emissionModule.rateOverTimeMultiplier = extraScale;
	}
	public void setFrontWheelJointParams(float pDampening, float pFrequency)
	{
		WheelJoint2D[] wheelJointsLocal;
		wheelJointsLocal = gameObject.GetComponents<WheelJoint2D>();
		if (wheelJointsLocal[0] != null)
		{
			JointSuspension2D susFront = new JointSuspension2D();
			susFront.dampingRatio = pDampening;
			// An angle of 90 makes the suspension travel straight up and down relative to the
			// frame.
			susFront.angle = 90;
			susFront.frequency = pFrequency;
			// JointSuspension2D is a struct, so it must be assigned back to the joint for the new
			// values to take effect.
			gameObject.GetComponents<WheelJoint2D>()[0].suspension = susFront;
		}
	}

	public void setRearWheelJointParams(float pDampening, float pFrequency)
	{
		WheelJoint2D[] wheelJointsLocal;
		wheelJointsLocal = gameObject.GetComponents<WheelJoint2D>();
		if (wheelJointsLocal[1] != null)
		{
			JointSuspension2D susRear = new JointSuspension2D();
			susRear.dampingRatio = pDampening;
			susRear.angle = 90;
			susRear.frequency = pFrequency;
			gameObject.GetComponents<WheelJoint2D>()[1].suspension = susRear;
		}
	}

	public void  stopWheelMotors()
	{
		motorFront.motorSpeed = 0;
		motorRear.motorSpeed = 0;
	}

	private PhysicsMaterial2D grassProperties;
	private PhysicsMaterial2D soilProperties;
	private PhysicsMaterial2D sandProperties;
	private PhysicsMaterial2D brickProperties;
	private PhysicsMaterial2D stoneProperties;
	private PhysicsMaterial2D snowProperties;
	private PhysicsMaterial2D iceProperties;

	private bool requestingEndWheelieDust;
	private Collider2D[] contactArray;
	// Wheelie Scoring
	private bool wheelieTimerOnFront;
	private bool wheelieTimerOnRear;
	private float timeElapsedOnWheelieScorer;
	private int numberOfTimeStepsWheelieHeld;
	private float timeSinceOnGround;
	private float prevXVelocity;
	private float wheelsFractionalSpeed;
	private float timeTillNextEngineSoundFX;
	private bool nearEnd;

	public float getWheelsFractionalSpeed()
	{
		return wheelsFractionalSpeed;
	}

	public bool shouldMovingObjectSoundsPlay()
	{
		if ((isAtEnd())||(hasFrameCrashed())||(hasFrameExploded()))
			return false;
		// Sounds stop once the bike has reached the end, crashed or exploded.
		return true; ;
	}

	/// <summary>
	/// factor is the signed drive input, positive to accelerate and zero or negative to brake.
	/// pActualInputFactor is the raw input, and pInputIsActive gates only the engine sound.
	/// </summary>
	public void adjustWheelMotors(float factor, float pActualInputFactor, bool pInputIsActive)
	{
		if (factor > 0)
		{
			Head.Instance.notifyAccelStatus(true);
		}
		else
		{
			Head.Instance.notifyAccelStatus(false);
		}
		if (pInputIsActive)
		{
			if ((hasFrameCrashed()) || (isAtEnd()))
			{
				// Bike's gone.
			}
			else
			{
				// The countdown runs only while input is active, so the first press after a pause
				// plays a sound straight away.
				if (timeTillNextEngineSoundFX>0)
					timeTillNextEngineSoundFX -= Time.deltaTime;
				if (timeTillNextEngineSoundFX <= 0)
				{
					float soundSpeedAdjust = wheelsFractionalSpeed * 0.75f;
					soundSpeedAdjust += 0.75f;
					float soundDurationAdjust = 0.5f;
					// Duration is inversely proportional to pitch. At full speed, 0.5 / 1.5 =
					// 0.333, so sounds repeat more often as the wheels spin faster.
					soundDurationAdjust *= 1 / soundSpeedAdjust;
					float soundIncreaseFrequencyAdjust = 0.2f;
					int frType = PersistentLocalScript.Instance.GetBikeFrameType();
					int soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ENGINE_2;
					if (frType == 0)
					{
						soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ENGINE_1;
						soundSpeedAdjust += 0.25f;
						soundDurationAdjust = 0.5f * (1 / soundSpeedAdjust);
					}
					if (frType == 1)
					{
						soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ENGINE_2;
						soundSpeedAdjust += 0.1f;
						soundDurationAdjust = 0.5f * (1 / soundSpeedAdjust);
						soundIncreaseFrequencyAdjust = 0.18f;
					}
					if (frType == 2)
					{
						soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ENGINE_3;
						// Frame type 2 replaces the base pitch rather than adding to it, giving a
						// lower floor of 0.4 instead of 0.75.
						soundSpeedAdjust = wheelsFractionalSpeed * 0.75f + 0.4f;
						soundDurationAdjust = 0.5f * (1 / soundSpeedAdjust);
						soundIncreaseFrequencyAdjust = 0.15f;
					}
					if (frType == 3)
					{
						soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ENGINE_4;
						soundIncreaseFrequencyAdjust = 0.2f;
					}
					// A small random variation of plus or minus 2% in pitch and interval keeps the
					// repeated exhaust sound from being perfectly periodic.
					float tempAdjustRand = UnityEngine.Random.Range(0.98f, 1.02f);
					soundSpeedAdjust *= tempAdjustRand;
					PersistentLocalScript.Instance.PlayOneShotSound(soundNumber, soundSpeedAdjust);
					tempAdjustRand = UnityEngine.Random.Range(0.98f, 1.02f);
					timeTillNextEngineSoundFX = soundDurationAdjust * (soundIncreaseFrequencyAdjust * tempAdjustRand);
				}
			}
		}
		// At this stage, factor is a multiple of 1.0f or -1.0f (input fraction)
		if (isAtEnd())
		{
			// stop the bike from moving
			stopWheelMotors();
		}
		else
		{
			// No drive or brake is applied while crashed or airborne, so wheel speeds stay as they
			// were until the bike lands.
			if (hasFrameCrashed() || isBikeInAir())
			{
				// Still do collisions with objects etc with Rigidbody, just not with Wheelie or Motor Drive.
				// leave it
			}
			else
			{
				// Bike is in control
				bool boolFrontIsTouching = WheelFront.Instance.isTouchingGround();
				bool boolRearIsTouching = WheelRear.Instance.isTouchingGround();


				// Motor control.
				float maxSpeed = BikeMaster.Instance.getCurrentMaxMotorSpeed();
				// Higher top speeds give smaller steps per call. For example, a max of 1000 gives
				// 6 - 2 = 4 per call, doubled to 8 while accelerating.
				float speedIncrement = 6.0f - maxSpeed / 500.0f;
				// This is recorded before the motors change this call and is used for engine
				// pitch, so it lags by one call.
				wheelsFractionalSpeed = motorRear.motorSpeed / maxSpeed;
				if (wheelsFractionalSpeed < 0)
					wheelsFractionalSpeed *= -1;
				if (factor > 0f) // forward acceleration
				{
					if (boolRearIsTouching)
					{
						// A motor above the maximum, which can happen after a change in max speed,
						// is eased down to the maximum rather than dropped to it at once.
						if (motorRear.motorSpeed > maxSpeed)
						{
							if (!isAtEnd())
							{
								motorRear.motorSpeed -= speedIncrement * factor;
								// Kick up dust on rear
								addSomeDust(1.5f,2,1.0f,false,false);
								if (motorRear.motorSpeed < maxSpeed)
								{
									motorRear.motorSpeed = maxSpeed;
								}
							}
							else
							{
								motorRear.motorSpeed = 0;
							}
						}
						else
						{
							motorRear.motorSpeed += 2.0f * speedIncrement;
							if (motorRear.motorSpeed > maxSpeed)
							{
								motorRear.motorSpeed = maxSpeed;
							}
							// Kick up dust on rear
							addSomeDust(1.5f, 2, 1.0f, false, false);
						}

						// Allow this one to turn the other one only if it is just this one touching!
						// This is important - Without it, you cannot spin the front wheel if its touching the ground.
						if (!boolFrontIsTouching)
						{
							// A wheel that is off the ground copies the speed of the driven wheel,
							// so it does not keep an old speed and jerk on touchdown.
							motorFront.motorSpeed = motorRear.motorSpeed;
						}
					}

					if (boolFrontIsTouching)
					{
						if (motorFront.motorSpeed > maxSpeed)
						{
							if (!isAtEnd())
							{
								motorFront.motorSpeed -= speedIncrement * factor;
								addSomeDust(1.5f,2,1.0f,false,false);
								if (motorFront.motorSpeed < maxSpeed)
								{
									motorFront.motorSpeed = maxSpeed;
								}
							}
							else
							{
								motorFront.motorSpeed = 0;
							}
						}
						else
						{
							motorFront.motorSpeed += 2.0f * speedIncrement;
							if (motorFront.motorSpeed > maxSpeed)
							{
								motorFront.motorSpeed = maxSpeed;
							}
							addSomeDust(1.5f, 2, 1.0f, false, false);
						}

						// Allow this one to turn the other one only if it is just this one touching!
						// This is important - Without it, you cannot spin the rear wheel if its touching the ground.
						if (!boolRearIsTouching)
						{
							motorRear.motorSpeed = motorFront.motorSpeed;
						}
					}
				}
				else
				{
					// The slide sound is stopped whenever this stays true. It is cleared only when
					// the bike is moving right but losing speed.
					bool soundStillPlaying = true;
					if (boolFrontIsTouching || boolRearIsTouching)
					{
						if (pActualInputFactor > 0)
						{
							soundStillPlaying = true;
						}
						if (rb2d.velocity.x > prevXVelocity)
						{
							soundStillPlaying = true;
						}
						else
						{
							if (rb2d.velocity.x > 0.025f)
							{
								soundStillPlaying = false;
								if (!PersistentLocalScript.Instance.QueryPlayingOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.SLIDE_1))
								{
									float pitchToUse = 1.0f;
									int groundTypeFront = WheelFront.Instance.getGroundType();
									int groundTypeRear = WheelRear.Instance.getGroundType();
									// Some tile types become uncollisionable when all four parts of a tile are removed.
									// Then you don't get to set the slide sound.
									// Fix for that.
									if (groundTypeFront < 0)
										groundTypeFront = groundTypeRear;
									if (groundTypeFront < 0)
									{
										groundTypeFront = 0;
										groundTypeRear = 0;
									}

                                    float pitchAdjuster1 = 1.0f;
                                    if ((groundTypeFront >= 0) && (groundTypeFront < PersistentLocalScript.ThemeSlideSoundPitch.Length))
                                        pitchAdjuster1 = PersistentLocalScript.ThemeSlideSoundPitch[groundTypeFront];
                                    float pitchAdjuster2 = 1.0f;
                                    if ((groundTypeRear >= 0) && (groundTypeRear < PersistentLocalScript.ThemeSlideSoundPitch.Length))
                                        pitchAdjuster2 = PersistentLocalScript.ThemeSlideSoundPitch[groundTypeRear];

                                    // The higher of the two surface pitches wins when the wheels
                                    // are on different ground.
                                    pitchToUse = pitchAdjuster1;
									if (pitchAdjuster2 > pitchAdjuster1)
										pitchToUse = pitchAdjuster2;
									PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.SLIDE_1, pitchToUse);
								}
							}
						}
					}
					if (soundStillPlaying)
					{
						PersistentLocalScript.Instance.StopOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.SLIDE_1);
					}
					// Brakes  
					// Get lower
					float brakingStrength = 5.0f * speedIncrement * factor;
					if (boolRearIsTouching)
					{
						if (motorRear.motorSpeed < brakingStrength)
						{
							motorRear.motorSpeed -= brakingStrength;
							// Kick up dust on rear
							addSomeDust(1.5f,2,1.5f,false,false);
						}
						else
						{
							// Don't cause eternal braking
							motorRear.motorSpeed = 0;
							// After zeroing, dust appears only while the body is still moving
							// faster than 0.2 horizontally, so a stopped bike throws none.
							if ((rb2d.velocity.x < -0.2f) || (rb2d.velocity.x>0.2f))
								addSomeDust(1.5f, 2, 1.5f, false, false);
						}
						// Allow this one to turn the other one only if it is just this one touching!
						// This is important - Without it, you cannot spin the front wheel if its touching the ground.
						if (!boolFrontIsTouching)
						{
							motorFront.motorSpeed = motorRear.motorSpeed;
						}
					}
					if (boolFrontIsTouching)
					{
						if (motorFront.motorSpeed < brakingStrength)
						{
							motorFront.motorSpeed -= brakingStrength;
							addSomeDust(1.5f,2,1.5f,false,false);
						}
						else
						{
							// Don't cause eternal braking
							motorFront.motorSpeed = 0;
							if ((rb2d.velocity.x < -0.2f) || (rb2d.velocity.x>0.2f))
								addSomeDust(1.5f, 2, 1.5f, false, false);
						}
						// Allow this one to turn the other one only if it is just this one touching!
						// This is important - Without it, you cannot spin the rear wheel if its touching the ground.
						if (!boolRearIsTouching)
						{
							motorRear.motorSpeed = motorFront.motorSpeed;
						}
					}
				}
			}
		}
		// The exhaust is refreshed after the motors change so that the emission follows this
		// call's speeds.
		maintainExhaustSmoke();
	}

	public float getLastKnownRotation()
	{
		return LastKnownRotation;
	}

	/// <summary>
	/// ToAngleAxis returns an angle from 0 to 360 about an axis that may point along -Z. Flipping
	/// the sign when the axis points backwards gives a signed rotation about +Z.
	/// </summary>
	public float GetRotationAboutZAxis()
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		float result = 0;
		Vector3 ax = new Vector3(0, 0, 1);
		frameTransform.rotation.ToAngleAxis(out result, out ax);
		Vector3 zNormal = new Vector3(0, 0, 1);
		float dotProduct = Vector3.Dot(ax, zNormal);
		if (dotProduct < 0)
			result = -result;
		return result;
	}

	public Quaternion GetRotation()
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		return frameTransform.rotation;
	}

	/// <summary>
	/// negative factor leans back onto the rear wheel, positive onto the front, and zero or
	/// inactive input pulls the frame upright. Aerial spin runs in the final block when an aerial
	/// is in progress and the bike has not crashed.
	/// </summary>
	public void adjustWheelie(float factor, bool axisActive)
	{
		if (hasFrameCrashed())
		{
			// Still do collisions with objects etc with Rigidbody, just not with Wheelie or Motor Drive.
		}
		else
		{
			if (isPerformingAerial())
			{
				// Rotate while in air. - See below code after this - the else clause
			}
			else
			{
				bool boolFrontIsTouching = WheelFront.Instance.isTouchingGround();
				bool boolRearIsTouching = WheelRear.Instance.isTouchingGround();
				//============================================================================================================================================
				FrontWheelOffsetBeforeWheelieAdjust.x = WheelFront.Instance.getPrevFrameXp() - getPrevFrameXp();
				FrontWheelOffsetBeforeWheelieAdjust.y = WheelFront.Instance.getPrevFrameYp() - getPrevFrameYp();
				RearWheelOffsetBeforeWheelieAdjust.x = WheelRear.Instance.getPrevFrameXp() - getPrevFrameXp();
				RearWheelOffsetBeforeWheelieAdjust.y = WheelRear.Instance.getPrevFrameYp() - getPrevFrameYp();
				float curRotationAboutZAxis = GetRotationAboutZAxis();
				Transform frameTransform;
				frameTransform = GetComponent<Transform>();
				//==============
				// NOT TOUCHING GROUND LOGIC - PULL UPRIGHT
				//==============
				if ((!axisActive) || (factor == 0))
				{
					float degreesToBecomeUpright = 0;
					bool stopThisDust = true;
					bool stopThisScore = false;
					bool zeroRotationNow = false;
					if ((!boolFrontIsTouching) && (boolRearIsTouching))
					{
						// Slide upright on wheelie on rear.
						degreesToBecomeUpright = -180.0f * Time.deltaTime;
						// This stops at level instead of overshooting. Reaching zero ends the
						// wheelie and asks for end-of-wheelie dust.
						if (degreesToBecomeUpright + curRotationAboutZAxis < 0)
						{
							degreesToBecomeUpright = 0;
							zeroRotationNow = true;
							stopThisDust = false;
							if (boolRearIsTouching)
							{
								stopThisScore = true;
							}
						}
						else
						{
							wheelieTimerOnRear = false;
							if (!wheelieTimerOnFront)
							{
								timeElapsedOnWheelieScorer = 0;
								numberOfTimeStepsWheelieHeld = 0;
								wheelieTimerOnFront = true;
							}
						}
					}
					else
					{
						if ((!boolRearIsTouching) && (boolFrontIsTouching))
						{
							// Slide upright on wheelie on front.
							degreesToBecomeUpright = 180.0f * Time.deltaTime;
							if (degreesToBecomeUpright + curRotationAboutZAxis > 0)
							{
								degreesToBecomeUpright = 0;
								zeroRotationNow = true;
								stopThisDust = false;
								if (boolFrontIsTouching)
								{
									stopThisScore = true;
								}
							}
							else
							{
								wheelieTimerOnFront = false;
								if (!wheelieTimerOnRear)
								{
									timeElapsedOnWheelieScorer = 0;
									numberOfTimeStepsWheelieHeld = 0;
									wheelieTimerOnRear = true;
								}
							}
						}
					}
					// Because stopThisDust was cleared only when level was reached, and the
					// rotation is zeroed in that case, this halving never changes the result.
					if ((axisActive) && (!stopThisDust))
						degreesToBecomeUpright *= 0.5f;

					if (!zeroRotationNow)
					{
						frameTransform.Rotate(0, 0, degreesToBecomeUpright);
						LastKnownRotation = curRotationAboutZAxis + degreesToBecomeUpright;
						clampLastKnownRotation();
					}
					else
					{
						frameTransform.rotation = Quaternion.Euler(0, 0, 0);
						LastKnownRotation = 0;
					}
					if (stopThisScore)
					{
						requestingEndWheelieDust = true;
						wheelieTimerOnFront = false;
						wheelieTimerOnRear = false;
					}
					// Returning early keeps the aerial block below from running when the bike is
					// upright.
					return;  // so that lastknownrotation does not get set by the next part
				}
				else
				{
					//==========================
					// TOUCHING CASE
					//==========================
					if (factor < 0) // direction causing lean back on rear wheel
					{
						// This is the target lean for this input. For example, a factor of -0.5
						// aims for -35 degrees at up to 180 degrees per second.
						float newRotationFrameLean = WHEELIE_MAX_ANGLE * factor; // towards 0 degrees means less lean back.
						float degreesToAdd = factor * 360 * Time.deltaTime;  // because towards 0 factor means less lean
						if (curRotationAboutZAxis > 0)
						{
							wheelieTimerOnFront = false;
							if ((degreesToAdd + curRotationAboutZAxis) < 0)
							{
								// When leaning back from a positive angle, the step is clamped so
								// the frame lands exactly on level instead of crossing zero in one
								// step.
								degreesToAdd = -curRotationAboutZAxis;
								if (boolRearIsTouching)
								{
									// Wheelie Dust
									addSomeDust(1.5f, 6,2.0f,false,false);
								}
								wheelieTimerOnRear = false;
							}
							else
							{
								if (!wheelieTimerOnRear)
								{
									wheelieTimerOnRear = true;
									timeElapsedOnWheelieScorer = 0;
									numberOfTimeStepsWheelieHeld = 0;
								}
							}
						}
						else
						{
							if (curRotationAboutZAxis <= 0)
							{
								wheelieTimerOnRear = false;
								if (!wheelieTimerOnFront)
								{
									wheelieTimerOnFront = true;
									timeElapsedOnWheelieScorer = 0;
									numberOfTimeStepsWheelieHeld = 0;
								}

								if (curRotationAboutZAxis > newRotationFrameLean)
								{
									if ((curRotationAboutZAxis + degreesToAdd) < newRotationFrameLean)
									{
										// This clamps the step so the frame stops exactly at the
										// target lean.
										degreesToAdd = newRotationFrameLean - curRotationAboutZAxis;
									}
									else
									{
										if (boolFrontIsTouching)
										{
											addSomeDust(1.5f,6,2.0f,false,true);
										}
									}
									FrontWheelOffsetAfterWheelieAdjust = Quaternion.Euler(0, 0, degreesToAdd) * FrontWheelOffsetBeforeWheelieAdjust;
									// Only the vertical drop of the pivot wheel is compensated,
									// and the x offset is always left at zero here.
									offsetToApplyToEntireBike.y = FrontWheelOffsetBeforeWheelieAdjust.y - FrontWheelOffsetAfterWheelieAdjust.y;
								}
								else
								{
									degreesToAdd = 0;  // stop lean back.
								}
							}
						}
						// The translation is applied and cleared before rotating so it is not
						// carried into a later call.
						if ((offsetToApplyToEntireBike.x != 0) || (offsetToApplyToEntireBike.y != 0))
						{
							// move anchor whatever it is and put all wheels in the new position.
							BikeMaster.Instance.translateEntireBikeForWheeliePivot(offsetToApplyToEntireBike.x, offsetToApplyToEntireBike.y);
							offsetToApplyToEntireBike.x = 0;
							offsetToApplyToEntireBike.y = 0;
						}
						frameTransform.Rotate(0, 0, degreesToAdd);
						LastKnownRotation = curRotationAboutZAxis + degreesToAdd;
						clampLastKnownRotation();
						return;
					}
					else
					{
						if (factor > 0) // direction causing lean back on front wheel
						{
							float newRotationFrameLean = WHEELIE_MAX_ANGLE * factor; // towards 0 degrees means less lean back.
							float degreesToAdd = factor * 360 * Time.deltaTime;  // because towards 0 factor means less lean
							if (curRotationAboutZAxis < 0)
							{
								wheelieTimerOnRear = false;
								if ((degreesToAdd + curRotationAboutZAxis) > 0)
								{
									degreesToAdd = -curRotationAboutZAxis;
									if (boolFrontIsTouching)
									{
										addSomeDust(1.5f,6,2.0f,false,false);
									}
									wheelieTimerOnFront = false;
								}
								else
								{
									if (!wheelieTimerOnFront)
									{
										wheelieTimerOnFront = true;
										timeElapsedOnWheelieScorer = 0;
										numberOfTimeStepsWheelieHeld = 0;
									}
								}
							}
							else
							{
								if (curRotationAboutZAxis >= 0)
								{
									wheelieTimerOnFront = false;
									if (!wheelieTimerOnRear)
									{
										wheelieTimerOnRear = true;
										timeElapsedOnWheelieScorer = 0;
										numberOfTimeStepsWheelieHeld = 0;
									}
									if (curRotationAboutZAxis < newRotationFrameLean)
									{
										if ((curRotationAboutZAxis + degreesToAdd) > newRotationFrameLean)
										{
											degreesToAdd = newRotationFrameLean - curRotationAboutZAxis;
										}
										else
										{
											if (boolRearIsTouching)
											{
												addSomeDust(1.5f,6,2.0f, true, false);
											}
										}
										RearWheelOffsetAfterWheelieAdjust = Quaternion.Euler(0, 0, degreesToAdd) * RearWheelOffsetBeforeWheelieAdjust;
										offsetToApplyToEntireBike.y = RearWheelOffsetBeforeWheelieAdjust.y - RearWheelOffsetAfterWheelieAdjust.y;
									}
									else
									{
										degreesToAdd = 0;  // stop lean back.
									}
								}
							}
							if ((offsetToApplyToEntireBike.x != 0) || (offsetToApplyToEntireBike.y != 0))
							{
								BikeMaster.Instance.translateEntireBikeForWheeliePivot(offsetToApplyToEntireBike.x, offsetToApplyToEntireBike.y);
								offsetToApplyToEntireBike.x = 0;
								offsetToApplyToEntireBike.y = 0;
							}

							frameTransform.Rotate(0, 0, degreesToAdd);
							LastKnownRotation = curRotationAboutZAxis + degreesToAdd;
							clampLastKnownRotation();
							return;
						}
					}
				}
			}
		}

		if (isPerformingAerial())
			{
				wheelieTimerOnFront = false;
				wheelieTimerOnRear = false;
				float curRotationAboutZAxis = GetRotationAboutZAxis();
				Transform frameTransform;
				frameTransform = GetComponent<Transform>();
				aerialTimeElapsed += Time.deltaTime;
				// When the spin time is up, the remaining rotation needed to complete exactly 360
				// degrees in the spin's direction is applied. Overshoot is never undone.
				if (aerialTimeElapsed >= aerialTotalTime)
				{
					performingAerial = false;
					// Correct to just 360 or -360 level
					float resultingAdjustment = 0;
					if (aerialDirectionFract < 0)
					{
						resultingAdjustment = aerialRotationCompleted - 360.0f;
						if (resultingAdjustment > 0)
							resultingAdjustment = 0;
					}
					else
					{
						resultingAdjustment = 360.0f - aerialRotationCompleted;
						if (resultingAdjustment < 0)
							resultingAdjustment = 0;
					}
					if (resultingAdjustment != 0)
					{
						frameTransform.Rotate(0, 0, resultingAdjustment);
						LastKnownRotation = curRotationAboutZAxis + resultingAdjustment;
						clampLastKnownRotation();
					}
					// Increase total Score
					totalAerialsCompleted++;
					int useTotalAerialsSoFarCompleted = totalAerialsCompleted;
					if (useTotalAerialsSoFarCompleted < 0)
						useTotalAerialsSoFarCompleted = 0;
					// The count is clamped to the last table entry, so every aerial beyond the
					// 22nd scores 14.
					if (useTotalAerialsSoFarCompleted >= AERIAL_SCORE_INCREMENTED.Length)
						useTotalAerialsSoFarCompleted = AERIAL_SCORE_INCREMENTED.Length - 1;
					useTotalAerialsSoFarCompleted = AERIAL_SCORE_INCREMENTED[useTotalAerialsSoFarCompleted];
					// And set the score popup.
					FlyingScoreController.Instance.addScore(useTotalAerialsSoFarCompleted, getXp(), getYp(), 2.5f, 0.0f);
				}
				else
				{
					if (aerialTotalTime > 0)
					{
						float fractionalCompletedSoFar = aerialTimeElapsed / aerialTotalTime;
						// The spin rotates at a constant rate of 360 / aerialTotalTime degrees per
						// second, signed by direction. aerialRotationCompleted tracks the
						// magnitude for the final correction.
						float degreesToAdd = 360.0f / aerialTotalTime * Time.deltaTime * aerialDirectionFract; // so we rotate the full 360 with increments over the time frame.
						frameTransform.Rotate(0, 0, degreesToAdd);
						if (aerialDirectionFract < 0)
						{
							aerialRotationCompleted -= degreesToAdd;
						}
						else
						{
							aerialRotationCompleted += degreesToAdd;
						}
						LastKnownRotation = curRotationAboutZAxis + degreesToAdd;
						clampLastKnownRotation();
					}
				}
			}
	}

	private void clampLastKnownRotation()
	{
		// The angle is kept in the range -180 to 180 after each change.
		if (LastKnownRotation > 180)
			LastKnownRotation -= 360;
		if (LastKnownRotation < -180)
			LastKnownRotation += 360;
	}

	public float getLevelEndXP()
	{
		float curMasterScale = BikeMaster.Instance.GetMasterScale();
		float levelEndXP = CameraPlacement.Instance.getViewVisibleRightEdge() * 0.5f - 1.0f * curMasterScale;
		return levelEndXP;
	}

	// Update is called once per frame
	void Update()
	{
		float curXp = getXp();
		float curYp = getYp();
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		float curXpF = frameTransform.position.x;
		float curMasterScale = BikeMaster.Instance.GetMasterScale();
		float curXpRear = curXpF - 1.0f * curMasterScale;
		float curXpFront = curXpF + 1.0f * curMasterScale;
		float curYpF = frameTransform.position.y;
		// The motors are JointMotor2D structs held as copies, so changes made elsewhere reach the
		// joints only through this assignment each frame.
		wheelJoints[0].motor = motorFront;
		wheelJoints[1].motor = motorRear;

		bool boolFrontIsTouching = WheelFront.Instance.isTouchingGround();
		bool boolRearIsTouching = WheelRear.Instance.isTouchingGround();
		if ((boolFrontIsTouching) && (boolRearIsTouching))
		{
			// If both touch -> No more wheelie scoring!
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		if (isPerformingAerial())
		{
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		if (hasFrameCrashed())
		{
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		if (hasFrameExploded())
		{
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		if (isAtEnd())
		{
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		// Wheelie scoring runs only while one wheel is down and the bike is moving right with no
		// crash, aerial or level end.
		if (rb2d.velocity.x <= 0.01f)
		{
			wheelieTimerOnFront = false;
			wheelieTimerOnRear = false;
		}
		if ((wheelieTimerOnFront) || (wheelieTimerOnRear))
		{
			timeElapsedOnWheelieScorer += Time.deltaTime;
			// Points come every half second: 0, 1, 2, 3, 4 for steps 1 to 5, then 5 for each later
			// step, and 10 on every tenth step, which is each 5 seconds.
			if (timeElapsedOnWheelieScorer >= 0.5f)
			{
				timeElapsedOnWheelieScorer -= 0.5f;
				numberOfTimeStepsWheelieHeld++;
				int curScoreValue = 0;
				if (numberOfTimeStepsWheelieHeld < 6)
				{
					curScoreValue = numberOfTimeStepsWheelieHeld - 1;
				}
				else
				{
					curScoreValue = 5;
					if ((numberOfTimeStepsWheelieHeld % 10) == 0)
					{
						// bigger score every 5 more seconds.
						curScoreValue = 10;
					}
				}
				FlyingScoreController.Instance.addScore(curScoreValue, getXp(), getYp(),2,0.25f);
			}
		}
		// wasInAir is a short history that is shifted left each frame, and the newest entry is at
		// the end.
		for (int wasIdx = 0; wasIdx < WAS_IN_AIR_ARRAY_SIZE - 1; wasIdx++)
		{
			wasInAir[wasIdx] = wasInAir[wasIdx + 1];
		}
		if (isInAir)
		{
			timeSinceOnGround += Time.deltaTime;
			// Landing counts only while falling, so wheels brushing the ground on the way up right
			// after a jump do not end the air state.
			if (rb2d.velocity.y < 0)
			{
				// In the air, we can turn off Aerial when the Y velocity has gone negative.
				if ((boolFrontIsTouching) || (boolRearIsTouching))
				{
					isInAir = false;
					timeSinceOnGround = 0.0f;
					// Landing noise
					PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.HIT_GROUND, 1.25f);
					performingAerial = false;
					wasInAir[WAS_IN_AIR_ARRAY_SIZE - 1] = false;
					// Landing dust
					addSomeDust(3.0f,15,2.0f, false, false);
				}
			}
		}
		else
		{
			timeSinceOnGround = 0.0f;
			if ((!boolFrontIsTouching) && (!boolRearIsTouching))
			{
				bool wasInAirValue = false;
				for (int wasIdx = 0; wasIdx < WAS_IN_AIR_ARRAY_SIZE - 1; wasIdx++)
				{
					if (wasInAir[wasIdx])
						wasInAirValue = true;
				}
				if (!wasInAirValue)
				{
					isInAir = true;
					wasInAir[WAS_IN_AIR_ARRAY_SIZE - 1] = true;
				}
				else
				{
					// flag it so it gets set on at least two frames
					isInAir = true;
					wasInAir[WAS_IN_AIR_ARRAY_SIZE - 1] = true;
				}
			}
		}

		// This is skipped on the first frame because XpPrevious is not yet valid. The offsets are
		// reset each frame and read through needsReposition.
		if (!OnFirstFrame)
		{
			// At this stage, the Rigidbody has been moved by the wheels,
			// and also, any collider offsets are adjusted so the outline is correct.

			RepositionXOffset = 0;
			RepositionYOffset = 0;

			if ((!hasFrameCrashed()) && (XpPreviousValid))
			{
				if (curXp > XpPrevious)
				{
					// Moving Rightwards
					float threshold = CameraPlacement.Instance.getMapTopGroundLine();
					if (curYpF < threshold)
					{
						// On ground level case. Look for reposition
						if (curXpRear > CameraPlacement.Instance.getViewVisibleRightEdge())
						{
							// we are needing reposition due to accelerating off the right edge.
							float resultingXadjustment = curXpRear-CameraPlacement.Instance.getViewVisibleLeftEdge();
							resultingXadjustment += curMasterScale;
							// Slide 
							RepositionXOffset = -resultingXadjustment;
							RepositionYOffset = 5;
							// Rotation unchanged
						}
					}
					else
					{
						// No Slide possible, its up in the air or on the block.
						if (curXpFront > CameraPlacement.Instance.getEndLevelXPOnTopLine())
						{
							RepositionXOffset = (CameraPlacement.Instance.getEndLevelXPOnTopLine() - curXpFront);
							if (!isAtEnd())
							{
								AtEnd = true;
								// we are needing reposition due to accelerating off the right edge of top block.
								// End of level reached.
								stopMoving();
								WheelFront.Instance.xVelocityStop();
								WheelRear.Instance.xVelocityStop();
								xVelocityStop();
								// Wheelie Dust
								addSomeDust(2.0f, 15,2.0f, false, false);
							}
						}
						// Being within 1 unit of the end blocks new aerials, even if the bike has
						// not reached the end.
						if (curXpFront > (CameraPlacement.Instance.getEndLevelXPOnTopLine() - 1.0f))
							nearEnd = true;
					}
				}
				else
				{
					if (curXp < XpPrevious)
					{
						// Moving Leftwards
						// We slide it down if it dips below the threshold half of the front wheel below the green line.
						if (curYp > (5.0f + CameraPlacement.Instance.getMapBottomGroundLine()))
						{
							if (curXpFront < CameraPlacement.Instance.getViewVisibleLeftEdge())
							{
								// we are needing reposition due to accelerating off the left edge.
								float resultingXadjustment = CameraPlacement.Instance.getViewVisibleRightEdge() - curXpFront;
								resultingXadjustment += curMasterScale;
								// Slide
								RepositionXOffset = resultingXadjustment;
								RepositionYOffset = -5;
							}
						}
						else
						{
							// Repositioning sideways when they travelled into an empty space
							if (curXpRear < CameraPlacement.Instance.getViewVisibleLeftEdge())
							{
								// we are needing reposition due to accelerating off the left edge.
								float resultingXadjustment = CameraPlacement.Instance.getViewVisibleLeftEdge() - curXpRear;
								// Slide
								RepositionXOffset = resultingXadjustment;
								// No rotation change
							}
						}
					}
				}
			}
			// This is updated only after the first frame. The position is measured at the start of
			// this Update, before any reposition is applied.
			XpPrevious = curXp;
			XpPreviousValid = true;
		}
		// Update Wheel Collider so it moves with the current Head
		int curBaseFrameIdx = Rider.Instance.getCurBaseFrame();
		// The rider frame index is clamped to 0 to 3, matching the four entries in the collider
		// tables.
		if (curBaseFrameIdx < 0)
			curBaseFrameIdx = 0;
		if (curBaseFrameIdx >= 4)
			curBaseFrameIdx = 3;
		// Dynamic sizing of Box Collider, so it works with different sized riders
		if (curBaseFrameIdx != lastFrameRiderBoxColliderIdx)
		{
			lastFrameRiderBoxColliderIdx = curBaseFrameIdx;
			GetComponent<BoxCollider2D>().offset = new Vector2(RiderBoxColliderOffsets[curBaseFrameIdx].x, RiderBoxColliderOffsets[curBaseFrameIdx].y);
			GetComponent<BoxCollider2D>().size = new Vector2(RiderBoxColliderSizes[curBaseFrameIdx].x, RiderBoxColliderSizes[curBaseFrameIdx].y);
			float curOffsetY = GetComponent<BoxCollider2D>().offset.y;
			float otherCheckOffsetY = GetComponent<BoxCollider2D>().offset.y;
			float curSizeY = GetComponent<BoxCollider2D>().size.y;
			float otherCheckSizeY = GetComponent<BoxCollider2D>().size.y;
			// Also, dynamic sizing of Circle Collider for the Head, so it works with different sized heads
			GetComponent<CircleCollider2D>().radius = 0.27f*BikeMaster.Instance.GetMasterScale();
			GetComponent<CircleCollider2D>().offset = new Vector2(BikeMaster.Instance.getCurHeadAnchorXForCircleCollider(), BikeMaster.Instance.getCurHeadAnchorYForCircleCollider());
		}

			OnFirstFrame = false;
		prevXVelocity = rb2d.velocity.x;
	}

	public bool IsFrameMoving()
	{
		if (getXp() != getPrevFrameXp())
			return true;
		if (getYp() != getPrevFrameYp())
			return true;
		return false;
	}

	public bool checkFrameCollidersForGroundCollide()
	{
		int cnt = 0;
		bool retval = false;
		// At the end the result is always false. Otherwise a contact counts only if the other
		// collider has a physics material.
		if (!isAtEnd())
		{
			cnt = GetComponent<CapsuleCollider2D>().GetContacts(contactArray);
			retval = false;
			if (cnt > 0)
			{
				for (int cidx = 0; cidx < cnt; cidx++)
				{
					// GetContacts can report up to the array length, so the bound check guards the
					// shared buffer sized by WheelFront.MAX_CONTACT_POINTS.
					if ((cidx < contactArray.Length) && (contactArray[cidx] != null) && (contactArray[cidx].sharedMaterial != null))
						retval = true;
				}
			}
			cnt = GetComponent<BoxCollider2D>().GetContacts(contactArray);
			if (cnt > 0)
			{
				for (int cidx = 0; cidx < cnt; cidx++)
				{
					if ((cidx < contactArray.Length) && (contactArray[cidx] != null) && (contactArray[cidx].sharedMaterial != null))
						retval = true;
				}
			}
			cnt = GetComponent<CircleCollider2D>().GetContacts(contactArray);
			if (cnt > 0)
			{
				for (int cidx = 0; cidx < cnt; cidx++)
				{
					if ((cidx < contactArray.Length) && (contactArray[cidx] != null) && (contactArray[cidx].sharedMaterial != null))
						retval = true;
				}
			}
			if (retval)
				return true;
		}
		return false;
	}

	/// <summary>
	/// pUpSpeed sets the vertical dust speed, and a negative value sends dust downward as on a
	/// jump. pForceNoFront and pForceNoRear suppress a wheel's dust even on ground.
	/// </summary>
	public void addSomeDust(float pUpSpeed,int pMaxItems,float pExistTime, bool pForceNoFront, bool pForceNoRear)
	{
		// So we place a random item where the wheel is in the bottom and the main direction applies.
		float groundFrictionFront = WheelFront.Instance.getMaxGroundFriction();
		float groundFrictionRear = WheelRear.Instance.getMaxGroundFriction();
		bool boolFrontIsSomeGround = true;
		// The ground type is found by matching the wheel's friction exactly against each material.
		// Two materials with equal friction resolve to the earlier one, and no match means no
		// dust.
		int groundTypeFront = 3;  // stone by default!
		if (groundFrictionFront == grassProperties.friction)
			groundTypeFront = 0;
		else
		if (groundFrictionFront == soilProperties.friction)
			groundTypeFront = 1;
		else
		if (groundFrictionFront == sandProperties.friction)
			groundTypeFront = 2;
		else
		if (groundFrictionFront == stoneProperties.friction)
			groundTypeFront = 3;
		else
		if (groundFrictionFront == brickProperties.friction)
			groundTypeFront = 4;
		else
		if (groundFrictionFront == snowProperties.friction)
			groundTypeFront = 5;
		else
		if (groundFrictionFront == iceProperties.friction)
			groundTypeFront = 6;
		else
			boolFrontIsSomeGround = false;
		if (pForceNoFront)
			boolFrontIsSomeGround = false;
		bool boolRearIsSomeGround = true;
		int groundTypeRear = 3;  // stone by default!
		if (groundFrictionRear == grassProperties.friction)
			groundTypeRear = 0;
		else
		if (groundFrictionRear == soilProperties.friction)
			groundTypeRear = 1;
		else
		if (groundFrictionRear == sandProperties.friction)
			groundTypeRear = 2;
		else
		if (groundFrictionRear == stoneProperties.friction)
			groundTypeRear = 3;
		else
		if (groundFrictionRear == brickProperties.friction)
			groundTypeRear = 4;
		else
		if (groundFrictionRear == snowProperties.friction)
			groundTypeRear = 5;
		else
		if (groundFrictionRear == iceProperties.friction)
			groundTypeRear = 6;
		else
			boolRearIsSomeGround = false;
		if (pForceNoRear)
			boolRearIsSomeGround = false;
		int particleFXIdxFr = 0;
		float removalPosXp = 0;
		float removalPosYp = 0;
		if (boolFrontIsSomeGround)
		{
			float uiRand01Min = 1.0f;
			float uiRand01Max = 6.99f;
			// Range(1, 6.99) floored gives particle variant 1 to 6.
			particleFXIdxFr = (int)(Mathf.Floor(UnityEngine.Random.Range(uiRand01Min, uiRand01Max)));
			if (particleFXIdxFr < 1)
				particleFXIdxFr = 1;
			if (particleFXIdxFr > 6)
				particleFXIdxFr = 6;
			removalPosXp = WheelFront.Instance.getXp();
			removalPosYp = WheelFront.Instance.getLowPointYp();
			float beginningForceRandomX = -rb2d.velocity.x;
			float endingForceRandomX = rb2d.velocity.x;
			// The horizontal spread runs from -vx to vx, but it is capped once the bike moves
			// right faster than 0.5. Above 1.5 the dust only goes backward, up to -1.5.
			if (beginningForceRandomX < -1.5f)
			{
				beginningForceRandomX = -1.5f;
				endingForceRandomX = 0;
			} else
			if (beginningForceRandomX < -0.5f)
			{
				endingForceRandomX = 0.5f;
			}
			float experimentalResultingForceX = UnityEngine.Random.Range(beginningForceRandomX, endingForceRandomX);
			float experimentalResultingForceY = experimentalResultingForceX * 0.25f;
			DustController.Instance.addDust(groundTypeFront,particleFXIdxFr, 0, removalPosXp,removalPosYp, 0.5f,
			experimentalResultingForceX, pUpSpeed, experimentalResultingForceY, pUpSpeed*0.25f,
			1, pMaxItems,pExistTime, pExistTime*0.5f);
		}
		int particleFXIdxRe = 0;
		if (boolRearIsSomeGround)
		{
			float uiRand01Min = 1.0f;
			float uiRand01Max = 6.99f;
			particleFXIdxRe = (int)(Mathf.Floor(UnityEngine.Random.Range(uiRand01Min, uiRand01Max)));
			if (particleFXIdxRe < 1)
				particleFXIdxRe = 1;
			if (particleFXIdxRe > 6)
				particleFXIdxRe = 6;
			removalPosXp = WheelRear.Instance.getXp();
			removalPosYp = WheelRear.Instance.getLowPointYp();
			float beginningForceRandomX = -rb2d.velocity.x;
			float endingForceRandomX = rb2d.velocity.x;
			if (beginningForceRandomX < -1.5f)
			{
				beginningForceRandomX = -1.5f;
				endingForceRandomX = 0;
			}
			else
			if (beginningForceRandomX < -0.5f)
			{
				endingForceRandomX = 0.5f;
			}
			float experimentalResultingForceX = UnityEngine.Random.Range(beginningForceRandomX, endingForceRandomX);
			float experimentalResultingForceY = experimentalResultingForceX * 0.25f;
			DustController.Instance.addDust(groundTypeRear, particleFXIdxRe, 0, removalPosXp, removalPosYp, 0.5f,
			experimentalResultingForceX, pUpSpeed, experimentalResultingForceY, pUpSpeed*0.25f,
			1, pMaxItems, pExistTime, pExistTime * 0.5f);
		}
	}

	public bool isAtEnd()
	{
		return AtEnd;
	}

	public void stopMoving()
	{
		rb2d.velocity = Vector2.zero;
		stopWheelMotors();
	}


	/// <summary>
	/// The offsets are non-zero only for the frame in which Update decided to wrap or clamp the
	/// bike.
	/// </summary>
	public bool needsReposition()
	{
		if ((RepositionXOffset == 0) && (RepositionYOffset == 0))
			return false;
		return true;
	}

	public bool isRequestingEndWheelieDust()
	{
		return requestingEndWheelieDust;
	}

	/// <summary>
	/// This clears the request before spawning so the dust is emitted once per request.
	/// </summary>
	public void applyEndWheelieDust()
	{
		requestingEndWheelieDust = false;
		addSomeDust(1.5f, 10, 2.0f, false, false);
	}

	public float getRepositionXOffset()
	{
		return RepositionXOffset;
	}

	public float getRepositionYOffset()
	{
		return RepositionYOffset;
	}


	public void AdjustPosition(float xOff, float yOff)
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		frameTransform.position = new Vector3(frameTransform.position.x + xOff, frameTransform.position.y + yOff, frameTransform.position.z);
	}

	public void SetAbsPosition(float xp, float yp, float zp)
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		frameTransform.position = new Vector3(xp, yp, zp);
	}

	public bool hasAlreadyStoppedforEnd()
	{
		return HasStoppedForEnd;
	}

	public void notifyHasStoppedforEnd()
	{
		HasStoppedForEnd = true;
	}

	/// <summary>
	/// There is no air check, so a jump can be triggered again while airborne.
	/// </summary>
	public void jump()
	{
		// Note, we do allow you to double jump!
		PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.PLAYER_JUMP, 0.75f);
		// The vertical velocity is zeroed so every jump gets the same impulse, whether the bike
		// was rising or falling.
		Vector2 xVel = new Vector2(rb2d.velocity.x, 0);
		rb2d.velocity = xVel;
		float jumpForce = 1800f;
		// Make the amount of jump clamped by the rotation of the Frame
		float jumpForceReduceFactor = 1;
		// The lean is taken as an absolute angle capped at WHEELIE_MAX_ANGLE. A full 70 degree
		// lean halves the force, for example 1800 becomes 900.
		float rotation = LastKnownRotation;
		if (rotation > 180)
		{
			rotation = 360 - rotation;
			rotation = -rotation;
		}
		if (rotation < 0)
			rotation = -rotation;
		if (rotation > WHEELIE_MAX_ANGLE)
			rotation = WHEELIE_MAX_ANGLE;
		jumpForceReduceFactor = rotation / WHEELIE_MAX_ANGLE;
		float halfJumpForce = jumpForce * 0.5f;
		jumpForceReduceFactor *= halfJumpForce;
		jumpForce -= jumpForceReduceFactor;
		float springType = BikeMaster.Instance.GetCurrentSpringType();
		float shockType = BikeMaster.Instance.GetCurrentShockType();
		float springTypeAdjust = springType * 0.1f;
		shockType *= 0.1f;
		// The spring and shock types scale the force. Types of 0 give 0.85, and types 3 and 3 give
		// (0.3 + 0.3) * 0.25 + 0.85 = 1.0.
		float totalTypeAdjust = springTypeAdjust + shockType;
		totalTypeAdjust *= 0.25f;
		totalTypeAdjust += 0.85f;
		jumpForce *= totalTypeAdjust;
		rb2d.AddForce(new Vector2(0, jumpForce));
		// The air state is set immediately, so the landing check in Update runs from the next
		// frame.
		isInAir = true;
		// Dust comes up here on jump, not in down direction!
		addSomeDust(-1.5f,10,1.0f,false,false);
		float randMax = 15;
		randMax += 0.99f;
		int tempSoundNumber = (int)(Mathf.Floor(UnityEngine.Random.Range(0, randMax)));
		UITouchJumpButton.Instance.receiveJumpStatus(true);
	}

	public bool isPerformingAerial()
	{
		return performingAerial;
	}

	public void attemptStartAerial()
	{
		// Can only do Aerial if not at end, not crashed yet, and in the air, and not doing aerial already
		// Hook it up to the Jump button now, so it is as portable as possible across models of mobile devices.
		if ((isBikeInAir()) && (rb2d.velocity.y > 0.25f) && (timeSinceOnGround>0.1f) && (!isPerformingAerial()) && (!isAtEnd()) && (!hasFrameCrashed()) && (!hasFrameExploded())
			&& (!nearEnd))
		{
			performingAerial = true;
			// Random choice of anticlockwise or clockwise
			if (UnityEngine.Random.Range(-1.0f,1.0f)<0)
				aerialDirectionFract = -1;
			else
				aerialDirectionFract = 1.0f;
			aerialRotationCompleted = 0;
			aerialTimeElapsed = 0;
			// Slower, when the springs are softer, faster when they are stronger!
			aerialTotalTime = AERIAL_BASE_TIME;
			float springType = BikeMaster.Instance.GetCurrentSpringType();
			float shockType = BikeMaster.Instance.GetCurrentShockType();
			float springTypeAdjust = springType * 0.1f;
			shockType *= 0.1f;
			float totalTypeAdjust = springTypeAdjust + shockType;
			totalTypeAdjust *= 0.25f;
			totalTypeAdjust += 0.85f;
			// This uses the same spring and shock factor as jump, so the spin time ranges from
			// 0.85 seconds upward.
			aerialTotalTime *= totalTypeAdjust;
			// Aerial rotation noise
			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BIRD_TURN, 1.0f);
		}
	}

	public void speedBoostBatteryCollected()
	{
		rb2d.AddForce(new Vector2(3000, 0));
		Head.Instance.notifyBatteryCollected();
	}

	public bool isBikeInAir()
	{
		return isInAir;
	}

	public float getXp()
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		return frameTransform.position.x;
	}

	public float getYp()
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		return frameTransform.position.y;
	}

	public float getZp()
	{
		Transform frameTransform;
		frameTransform = GetComponent<Transform>();
		return frameTransform.position.z;
	}

	public bool hasFrameCrashed()
	{
		return HasCrashedIntoSomething;
	}

	public bool hasFrameExploded()
	{
		return HasExploded;
	}

	public void flyAwayComponents()
	{
		componentFlyAwayBegun = true;
		SparkleController.Instance.startComponentFlyaway(getXp(), getYp(),
			BikeMaster.Instance.GetCurrentFrameType(),BikeMaster.Instance.GetCurrentWheelType(),
			BikeMaster.Instance.GetCurrentSpringType(), BikeMaster.Instance.GetCurrentShockType());
	}

	public void notifyExplosionBegun()
	{
		HasExploded = true;
		HasCrashedIntoSomething = true;
		if (!componentFlyAwayBegun)
		{
			flyAwayComponents();
		}
		// The frame is deactivated, so Update and the physics stop for it after this point.
		gameObject.SetActive(false);
	}

	public void notifyHasCrashed()
	{
		// The component fly-away runs only once, whichever of a crash or an explosion comes first.
		if (!componentFlyAwayBegun)
		{
			flyAwayComponents();
		}
		HasCrashedIntoSomething = true;
	}
	public void xVelocityStop()
	{
		rb2d.velocity = new Vector2(0, rb2d.velocity.y);
	}
	public void switchToKinematic()
	{
		// In kinematic mode forces no longer act, so the horizontal velocity is zeroed.
		rb2d.bodyType = RigidbodyType2D.Kinematic;
		rb2d.velocity = new Vector2(0, rb2d.velocity.y); // stop sliding backwards in the new kinematic mode!
		emissionModule.enabled = false;
		Debug.Log("Frame to Kinematic At XP " + getXp().ToString());
	}
	#region public instance variables
	public static Frame Instance;

	#endregion
}
