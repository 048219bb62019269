/*
 * Holds bike part tuning tables for wheels, springs, shocks and frames as static float arrays
 * indexed by a part type from 0 to 3. Static getters clamp the requested index before they read a
 * table. Motor speed is built from two tables: the wheel's maximum speed scaled by the frame's
 * speed factor. The class is an abstract MonoBehaviour, but every member is static, so callers
 * never need an instance.
 */
using UnityEngine;

public abstract class BikeConfigInfo : MonoBehaviour
{
	/// <summary>
	/// Each enum value doubles as an index into the matching arrays below. Every enum has four
	/// members, matching the four-entry tables and the 0 to 3 clamp in the validate methods.
	/// </summary>
	public enum WHEEL_TYPES: int
	{
		WHEEL_0	= 0, 
		WHEEL_1	= 1,
		WHEEL_2	= 2,
		WHEEL_3	= 3,
	};

	public enum SPRING_TYPES: int
	{
		SPRING_0	= 0,
		SPRING_1	= 1,
		SPRING_2	= 2,
		SPRING_3	= 3, 
	};

	public enum SHOCK_TYPES: int
	{
		SHOCK_0	= 0,
		SHOCK_1	= 1,
		SHOCK_2	= 2,
		SHOCK_3	= 3, 
	};

	public enum BIKE_FRAME_TYPES: int
	{
		FRAME_BIKE0	= 0,
		FRAME_BIKE1	= 1,
		FRAME_BIKE2	= 2,
		FRAME_BIKE3	= 3, 
	};

	public enum RIDER_ANIM_FRAMES: int
	{
		RIDER_NORMAL	= 0, 
		RIDER_ACCEL		= 1,
		RIDER_JUMPING	= 2,
		RIDER_OVERFRONT	= 3, 
	};

	
	/// <summary>
	/// Each array holds one entry per type, with the index equal to the enum value. Adding a type
	/// needs a new entry in every array of its group and a wider clamp, because the validate
	/// methods hard-code 3.
	/// </summary>
	public static float[] WHEEL_RELATIVE_SIZE = {0.6f, 0.7f, 0.8f, 0.9f};
	public static float[] WHEEL_FRICTION = {0.3f, 0.45f, 0.6f, 0.75f};
	public static float[] WHEEL_BOUNCINESS = {0.01f, 0.05f, 0.1f, 0.2f};
	/// <summary>
	/// These values are negative, and their magnitude grows with the wheel type.
	/// </summary>
	public static float[] WHEEL_MOTOR_MAX_SPEEDS = {-1250.0f, -1750.0f, -2250.0f, -2750.0f};
	
	/// <summary>
	/// All four damping ratios are equal, so the spring type changes only the frequency.
	/// </summary>
	public static float[] SPRING_DAMPEN_RATIOS = {0.75f, 0.75f, 0.75f, 0.75f};
	public static float[] SPRING_FREQUENCIES = {4.0f, 5.0f, 6.0f, 7.0f};
	
	public static float[] SHOCK_DAMPEN_RATIOS = {0.6f, 0.7f, 0.8f, 0.9f};
	public static float[] SHOCK_FREQUENCIES = {4.0f, 5.0f, 6.0f, 7.0f};
	
	public static float[] FRAME_TOP_SPEED_FACTORS = {0.4f, 0.6f, 0.8f, 1.0f};
	

	
	
	
	/// <summary>
	/// Out-of-range refs are clamped rather than rejected: -2 becomes 0 and 7 becomes 3, so they
	/// quietly pick the nearest table entry.
	/// </summary>
	public static int validateWheelRef(int pWheelRef)
	{
		int validatedWheelRef = pWheelRef;
		if(validatedWheelRef < 0)
			validatedWheelRef = 0;
		if(validatedWheelRef > 3)
			validatedWheelRef = 3;
		
		return validatedWheelRef;
	}
	
	/// <summary>
	/// Returns the table length, 4, which is one past the highest ref that validateWheelRef allows.
	/// </summary>
	public static int GetWheelRefMaxOverflowVal(){
		
		int excessVal =  WHEEL_RELATIVE_SIZE.Length;
		
		return excessVal;
	}
	
	
	public static float getWheelRelativeScale(int pWheelRef)
	{
		pWheelRef = validateWheelRef(pWheelRef);
		
		return WHEEL_RELATIVE_SIZE[pWheelRef];
	}
	
	public static float getWheelFriction(int pWheelRef)
	{
		pWheelRef = validateWheelRef(pWheelRef);
		
		return WHEEL_FRICTION[pWheelRef];
	}
	
	public static float getWheelBounciness(int pWheelRef)
	{
		pWheelRef = validateWheelRef(pWheelRef);
		
		return WHEEL_BOUNCINESS[pWheelRef];
	}
	
	private static float getWheelMotorSpeed(int pWheelRef)
	{
		pWheelRef = validateWheelRef(pWheelRef);
		
		return WHEEL_MOTOR_MAX_SPEEDS[pWheelRef];
	}	
	
	/// <summary>
	/// Takes half the scale change times the bike's master scale. For example, current 0.6, new 0.8
	/// and master 2 give (0.8-0.6)*0.5*2 = 0.2. The result is negative when the new wheel is
	/// smaller.
	/// </summary>
	public static float calcHeightDifference(float pCurrentWheelScale, float pNewWheelScale, float pBikeMasterScale)
	{
		return (pNewWheelScale - pCurrentWheelScale) * 0.5f * pBikeMasterScale;
	}

	
	public static int validateSpringRef(int pSpringRef)
	{
		int validatedSpringRef = pSpringRef;
		if(validatedSpringRef < 0)
			validatedSpringRef = 0;
		if(validatedSpringRef > 3)
			validatedSpringRef = 3;
		
		return validatedSpringRef;
	}
	
	public static int GetSpringRefMaxOverflowVal(){
		
		int excessVal =  SPRING_DAMPEN_RATIOS.Length;
		
		return excessVal;
	}
	
	
	public static float getSpringDampenFactor(int pSpringRef)
	{
		pSpringRef = validateSpringRef(pSpringRef);
		
		return SPRING_DAMPEN_RATIOS[pSpringRef];
	}
	public static float getSpringFrequencyFactor(int pSpringRef)
	{
		pSpringRef = validateSpringRef(pSpringRef);
		
		return SPRING_FREQUENCIES[pSpringRef];
	}
	
	
	
	public static int validateShockRef(int pShockRef)
	{
		int validatedShockRef = pShockRef;
		if(validatedShockRef < 0)
			validatedShockRef = 0;
		if(validatedShockRef > 3)
			validatedShockRef = 3;
		
		return validatedShockRef;
	}

	public static int GetShockRefMaxOverflowVal(){
		
		int excessVal =  SHOCK_DAMPEN_RATIOS.Length;
		
		return excessVal;
	}

	
	public static float getShockDampenFactor(int pShockRef)
	{
		pShockRef = validateShockRef(pShockRef);
		
		return SHOCK_DAMPEN_RATIOS[pShockRef];
	}
	public static float getShockFrequencyFactor(int pShockRef)
	{
		pShockRef = validateShockRef(pShockRef);
		
		return SHOCK_FREQUENCIES[pShockRef];
	}

	
	/// <summary>
	/// Uses the same 0 to 3 clamp, covering the four RIDER_ANIM_FRAMES values; no table is read
	/// here.
	/// </summary>
	public static int validateRiderAnimFrame(int pRiderFrame)
	{
		int validatedBikeFrame = pRiderFrame;
		if(validatedBikeFrame < 0)
			validatedBikeFrame = 0;
		if(validatedBikeFrame > 3)
			validatedBikeFrame = 3;
		
		return validatedBikeFrame;

	}
	
	public static int validateBikeFrame(int pBikeFrame)
	{
		int validatedBikeFrame = pBikeFrame;
		if(validatedBikeFrame < 0)
			validatedBikeFrame = 0;
		if(validatedBikeFrame > 3)
			validatedBikeFrame = 3;
		
		return validatedBikeFrame;
	}
	
	public static int GetBikeFrameMaxOverflowVal(){
		
		int excessVal =  FRAME_TOP_SPEED_FACTORS.Length;
		
		return excessVal;
	}
	
	private static float GetBikeFrameSpeedFactor(int pBikeFrame)
	{
		pBikeFrame = validateBikeFrame(pBikeFrame);
		
		return FRAME_TOP_SPEED_FACTORS[pBikeFrame];
	}
	
	/// <summary>
	/// The private getters clamp both refs. For example, wheel 2 (-2250) with frame 1 (0.6) gives
	/// -1350; the result stays negative because every frame factor is positive.
	/// </summary>
	public static float getMaxMotorSpeedForCurrentSetup(int pWheelType, int pBikeFrame)
	{
		float wheelMotorMaxSpeed = getWheelMotorSpeed(pWheelType);
		float frameMaxMotorSpeedFactor = GetBikeFrameSpeedFactor(pBikeFrame);
		return wheelMotorMaxSpeed * frameMaxMotorSpeedFactor;
	}
	
	/// <summary>
	/// Uses the last wheel and frame entries: -2750 * 1.0 = -2750. This is the largest magnitude
	/// the tables can produce, because both speed and factor magnitudes rise with the type.
	/// </summary>
	public static float getMaxMotorSpeedAbsolute()
	{
		float wheelMotorMaxSpeed = getWheelMotorSpeed((int)WHEEL_TYPES.WHEEL_3);
		float frameMaxMotorSpeedFactor = GetBikeFrameSpeedFactor((int)BIKE_FRAME_TYPES.FRAME_BIKE3);
		return wheelMotorMaxSpeed * frameMaxMotorSpeedFactor;
	}
	
}
