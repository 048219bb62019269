/*
 * Animates one pooled sprite from a start state to an end state over a set lifetime, then hides
 * itself. receiveData stores the start, end and per-second values, shows the object and poses it
 * at once. Each frame, Update advances time, interpolates alpha, radius and vertical offset, turns
 * the sprite and its direction, then calls calcPosition and setTransform to apply the result. When
 * the lifetime runs out, DisableItem hides the object and isLiveOnScreen turns false, which is
 * what SparkleController polls to free the slot.
 */
using UnityEngine;



public class SparkleScript : MonoBehaviour
{
    /// <summary>
    /// Scratch vectors for the latest direction and position; calcPosition fills them and
    /// setTransform reads posCalc.
    /// </summary>
    private Vector3 dirCalc = new Vector3(0,1,0);
    private Vector3 posCalc = new Vector3(0,0,0);

    private static Vector3 UpVec = new Vector3(0, 1, 0);


    /// <summary>
    /// Ordinals double as indices into availableFrames, so the sprites must be assigned in this
    /// order. STAR_00 to STAR_10 (0 to 10) are the only frames setTransform cycles through.
    /// </summary>
    public enum SPARKLE_FRAMES
    {
        STAR_00,
        STAR_01,
        STAR_02,
        STAR_03,
        STAR_04,
        STAR_05,
        STAR_06,
        STAR_07,
        STAR_08,
        STAR_09,
        STAR_10,
        STOP_SIGN,
        BATTERY,
        CLOCK,
        BOMB,
        BIKE_0_PART1,
        BIKE_0_PART2,
        BIKE_0_PART3,
        BIKE_0_PART4,
        BIKE_1_PART1,
        BIKE_1_PART2,
        BIKE_1_PART3,
        BIKE_1_PART4,
        BIKE_2_PART1,
        BIKE_2_PART2,
        BIKE_2_PART3,
        BIKE_2_PART4,
        BIKE_3_PART1,
        BIKE_3_PART2,
        BIKE_3_PART3,
        BIKE_3_PART4,
        WHEEL_0,
        WHEEL_1,
        WHEEL_2,
        WHEEL_3,
        SPRING_0,
        SPRING_1,
        SPRING_2,
        SPRING_3,
        SHOCK_0,
        SHOCK_1,
        SHOCK_2,
        SHOCK_3
    };
    

    public Sprite[] availableFrames;
    private int curImage = 0;
    private bool randomCycleImage = false;
    private bool incCycleImage = false;
    private bool decCycleImage = false;
    private float curScale = 0f;
    private float scaleChangePerSec = 0f;

    private float startMapPosX = 0f;
    private float startMapPosY = 0f;

    private float masterAngle = 0f;
    private float masterAngleChangePerSec = 0f;

    private float startGravityEffect = 0f;
    private float currentGravityEffect = 0f;
    private float endGravityEffect= 0f;
    private int gravityAccelType = 0;

    private float startRadius = 0f;
    private float currentRadius = 0f;
    private float endRadius = 0f;
    private int radiusAccelType = 0;

    private float curRotation = 0f;
    private float rotationDegreesPerSec = 0f;

    private float startAlpha = 0f;
    private float curAlpha = 1f;
    private float endAlpha = 0f;
    private int alphaAccelType = 0;

    private float startTime = 0f;
    private float timeElapsed = 0f;
    private float timeToExistFor = 0f;

    
    /// <summary>
    /// True from receiveData until the lifetime ends or DisableItem runs; Update does nothing while
    /// it is false.
    /// </summary>
    private bool sparkleActive = false;

    public void DisableItem()
    {
        gameObject.SetActive(false);
        sparkleActive = false;
    }

    public bool isLiveOnScreen()
    {
        return sparkleActive;
    }

    /// <summary>
    /// Resets every animation field, so nothing carries over from the object's previous use. Start
    /// and current values are set together so the first pose matches the start state. The accel
    /// types are handed on to Accelerator.linearValueToCurve in Update.
    /// </summary>
    public void receiveData(int pImage, float pStartScale, float pScaleChangePerSec, float pXP, float pYP, float pMasterAngle, float pMasterAngleChangePerSec, float pStartGravity, float pEndGravity, float pStartRadius, float pEndRadius, float pRotation, float pRotationChangePerSec, float pStartAlpha, float pEndAlpha, float pTimeToExistFor, int pGravityAccelType, int pRadiusAccelType, int pAlphaAccelType, bool pCycleImageRandom, bool pCycleImageIncrements, bool pCycleImageDecrements)
    {
        gravityAccelType = pGravityAccelType;
        radiusAccelType = pRadiusAccelType;
        alphaAccelType = pAlphaAccelType;
        curScale = pStartScale;
        scaleChangePerSec = pScaleChangePerSec;
        dirCalc = Quaternion.Euler(0, 0, pMasterAngle) * UpVec; 

        startMapPosX = pXP;
        startMapPosY = pYP;

        masterAngle = pMasterAngle;
        masterAngleChangePerSec = pMasterAngleChangePerSec;

        startGravityEffect = pStartGravity;
        currentGravityEffect = pStartGravity;
        endGravityEffect = pEndGravity;

        startRadius = pStartRadius;
        currentRadius = pStartRadius;
        endRadius = pEndRadius;

        curRotation = pRotation;
        rotationDegreesPerSec = pRotationChangePerSec;

        startAlpha = pStartAlpha;
        curAlpha = pStartAlpha;
        endAlpha = pEndAlpha;

        startTime = Time.time;
        timeElapsed = 0f;
        timeToExistFor = pTimeToExistFor;

        sparkleActive = true;

        // Clamps the image index into the frame array, e.g. 50 becomes the last frame. With an
        // empty array the index ends at -1, and the check below leaves the sprite unchanged.
        if (pImage < 0)
        {
            pImage = 0;
        }
        if (pImage >= availableFrames.Length)
        {
            pImage = availableFrames.Length - 1;
        }

        curImage = pImage;
        
        if (curImage >= 0 && curImage < availableFrames.Length)
        {
            GetComponent<SpriteRenderer>().sprite = availableFrames[curImage];
        }

        randomCycleImage = pCycleImageRandom;
        incCycleImage = pCycleImageIncrements;
        decCycleImage = pCycleImageDecrements;

        // Activating and posing here places the sprite correctly on its first rendered frame. If a
        // cycling flag is on and the frame is a star, setTransform already replaces the image set
        // above.
        gameObject.SetActive(true);

        calcPosition();
        setTransform();
    }


    /// <summary>
    /// Applies posCalc, curRotation, curScale and curAlpha to the transform and renderer, keeping
    /// the existing z of position and scale. It then moves a cycling star frame on by one step per
    /// call, which is once per frame.
    /// </summary>
    void setTransform()
    {
        Transform meTransform = GetComponent<Transform>();
        meTransform.position = new Vector3(posCalc.x, posCalc.y, meTransform.position.z);

        meTransform.localRotation = Quaternion.Euler(0, 0, curRotation);
        meTransform.localScale = new Vector3(curScale, curScale, meTransform.localScale.z);

        SpriteRenderer meSpriteRenderer = GetComponent<SpriteRenderer>();
        Color meColor = meSpriteRenderer.color;
        meColor.a = curAlpha;
        meSpriteRenderer.color = meColor;

        bool incrementIsCool = false;
        if (curImage >= (int)SPARKLE_FRAMES.STAR_00 && curImage <= (int)SPARKLE_FRAMES.STAR_10)
        {
            incrementIsCool = true;
        }

        if (incrementIsCool)
        {
            if (randomCycleImage)
            {
                // Flooring a value from 0 to 10.9 gives 0 to 10, the star frames only.
                float randomizedFrameTemp = Random.Range(0f, 10.9f);
                curImage = (int)Mathf.Floor(randomizedFrameTemp);
            }
            else if (incCycleImage)
            {
                curImage ++;
                // Incrementing wraps 10 to 0, and decrementing below wraps 0 to 10.
                if (curImage >= 11)
                {
                    curImage = 0;
                }
            }
            else if (decCycleImage)
            {
                curImage --;
                if (curImage < 0)
                {
                    curImage = 10;
                }
            }
        }
        if (curImage >= 0 && curImage < availableFrames.Length)
        {
            meSpriteRenderer.sprite = availableFrames[curImage];
        }
        
    }


    /// <summary>
    /// Direction is the up vector turned masterAngle degrees about z, so 0 points up and 90 points
    /// left; the vertical offset is then added on top. For example, angle 90, radius 2 and offset
    /// -1 place the sprite at start x minus 2 and start y minus 1.
    /// </summary>
    void calcPosition()
    {
        dirCalc = Quaternion.Euler(0, 0, masterAngle) * UpVec;
        posCalc.x =  startMapPosX + dirCalc.x * (currentRadius);
        posCalc.y = startMapPosY + (dirCalc.y * (currentRadius)) + currentGravityEffect;
    }


    // Called every frame
    void Update()
    {
        if (sparkleActive == true)
        {
            float dt = Time.deltaTime;

            timeElapsed += dt;

            // The lifetime is checked before animating, so a lifetime of 0 or less hides the
            // sprite on its first Update.
            if (timeElapsed >= timeToExistFor)
            {
                DisableItem();
            }
            else
            {
                curScale += (scaleChangePerSec * dt);

                // Fraction of the lifetime elapsed, from 0 to just under 1 here; 0.3 seconds into
                // 1.2 gives 0.25.
                float percentage = 0f;
                if (timeToExistFor > 0f)
                {
                    percentage = timeElapsed / timeToExistFor;
                }

                curAlpha = startAlpha + ((endAlpha - startAlpha) * percentage);
                currentRadius = startRadius + (endRadius - startRadius) * percentage;
                currentGravityEffect = startGravityEffect + (endGravityEffect - startGravityEffect) * percentage;


                // The linear values are then reshaped by each channel's curve type over that
                // channel's own start-to-end range.
                curAlpha = Accelerator.linearValueToCurve(curAlpha, startAlpha, endAlpha, alphaAccelType);
                currentRadius = Accelerator.linearValueToCurve(currentRadius, startRadius, endRadius, radiusAccelType);
                currentGravityEffect = Accelerator.linearValueToCurve(currentGravityEffect, startGravityEffect, endGravityEffect, gravityAccelType);


                // Both angles are brought back into -180..180 by at most one 360 step per frame.
                curRotation += (rotationDegreesPerSec * dt);
                if (curRotation > 180f)
                {
                    curRotation -= 360f;
                }
                if (curRotation < -180f)
                {
                    curRotation += 360f;
                }


                masterAngle += (masterAngleChangePerSec * dt);
                if (masterAngle > 180f)
                {
                    masterAngle -= 360f;
                }
                if (masterAngle < -180f)
                {
                    masterAngle += 360f;
                }

                

                calcPosition();

                // Alpha is held at the end value if the curve output passes it, whichever way the
                // fade runs.
                if (startAlpha < endAlpha)
                {
                    if (curAlpha > endAlpha)
                    {
                        curAlpha = endAlpha;
                    }
                }
                else
                {
                    if (curAlpha < endAlpha)
                    {
                        curAlpha = endAlpha;
                    }
                }



                

                setTransform();
            }

        }

    }
}
