/*
 * Keeps a fixed pool of SparkleScript sprite objects and launches bursts of them for pickup and
 * crash effects. Awake builds the pool once. For each sprite, a burst method asks
 * findFirstDisabledSparkle for a free slot, hands that sprite its whole motion through
 * SparkleScript.receiveData and marks the slot busy in sparkleLive. The sprites then animate and
 * switch themselves off, and LateUpdate polls isLiveOnScreen to free their slots so later bursts
 * can reuse them. When every slot is busy, a burst comes out with fewer sprites.
 */
using UnityEngine;

public class SparkleController : MonoBehaviour
{

    /// <summary>
    /// Number of pooled sprites. Awake reads it to size both arrays, so changing it after Awake
    /// does not resize the pool. A burst that needs more free slots than remain is trimmed; fruit
    /// worth 5, for example, asks for 21.
    /// </summary>
    public static int POOL_SIZE = 75;

    public static SparkleController Instance;
    /// <summary>
    /// Controller-side busy flag for each slot, parallel to Sparkles. A burst sets it when it takes
    /// the slot, and only LateUpdate clears it, once the sprite reports it is no longer active. A
    /// sprite that expires this frame is therefore free only for bursts started after this
    /// LateUpdate.
    /// </summary>
    private bool[] sparkleLive;

    public GameObject[] Sparkles;

    void Awake()
    {
        // The first controller to wake becomes Instance, and any later one destroys its own
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        // Destroy only takes effect at the end of the frame, so this check keeps a duplicate from
        // loading the prefab and building a second pool in the meantime.
        if (Instance == this)
        {
            GameObject sparkleObj = Resources.Load("Prefabs/InGameObjects/ArrayObjects/SparkleElement") as GameObject;
            Sparkles = new GameObject[POOL_SIZE];
            sparkleLive = new bool[POOL_SIZE];
            // Every slot starts free. Each instance is hidden through DisableItem, which also
            // clears the sprite's own active flag that LateUpdate later reads.
            for (int l = 0; l < POOL_SIZE; l++)
            {
                sparkleLive[l] = false;
                Sparkles[l] = Instantiate(sparkleObj);
                Sparkles[l].GetComponent<SparkleScript>().DisableItem();
            }
        }
    }

    /// <summary>
    /// Scans linearly from slot 0 for the first slot that is free and still has its object, and
    /// returns -1 when none qualifies. Bursts mark a slot busy right after filling it, so repeated
    /// calls within one burst walk forward through the pool, e.g. slots 0, 1, 2 on an empty pool.
    /// </summary>
    public int findFirstDisabledSparkle()
    {
        int res = -1;

        for (int curIndex = 0; curIndex < sparkleLive.Length; curIndex++)
        {
            if (sparkleLive[curIndex] == false && Sparkles[curIndex] != null)
            {
                res = curIndex;
                // Pushing the index past the end stops the loop at the first match, so the lowest
                // free index wins.
                curIndex = sparkleLive.Length;
            }
        }

        return res;
    }

    void LateUpdate()
    {
        // Runs after all Update calls, so sprites that disabled themselves in this frame's
        // SparkleScript.Update are seen here and their slots released.
        if (Sparkles != null && Sparkles.Length == sparkleLive.Length)
        {
            for (int l = 0; l < Sparkles.Length; l++)
            {
                if (sparkleLive[l] == true)
                {
                    // A slot whose object is null stays flagged busy, and findFirstDisabledSparkle
                    // skips null objects too, so such a slot is never handed out.
                    if (Sparkles[l] != null && Sparkles[l].GetComponent<SparkleScript>().isLiveOnScreen() == false)
                    {
                        sparkleLive[l] = false;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Radial star burst for a collected frame: stars spread round a full circle fly outward and
    /// fade while the ring spins around the pickup point. Arguments reach receiveData by position,
    /// not by local name. trailingSparklesMultiplier_0 is the scale change per second and
    /// gravityStart is the ring's spin in degrees per second. useScale and addScaleTime are the
    /// start and end alpha (1 to 0), and pImageAddToStarImage is the lifetime in seconds.
    /// </summary>
    public void addSparklesForFrameCollected(int pType, float pMapXP, float pMapYP)
    {
        float useScale = 1f;
        float addScaleTime = 0f;
        float pImageAddToStarImage = 1f;
        int pScaleAccelType = Accelerator.CURVE_ACCEL;
        int pRadiusAccelType = Accelerator.CURVE_DECEL;
        int pAlphaAccelType = Accelerator.CURVE_ACCEL;
        bool clockwise = false;
        bool trailingSparkles_1 = false;
        int numStars = 10;
        float starScale = 0.25f;
        float trailingSparklesMultiplier_0 = 0.5f;
        float gravityStart = 0f;
        float gravityEnd = 0f;
        float startRadius0 = 0f;
        float endRadius0 = 0.5f;
        float endRadius1 = 2.5f;
        float startRadius1 = 0.5f;
        float gravityStart1 = 2.5f;
        float endAlpha = 0f;


        // pType 1 to 3 pick bigger tiers; any other value keeps the defaults above (10 stars, no
        // spin, 1 second). Tier 2, for example, gives 14 stars of scale 0.45 spinning at 90
        // degrees per second and flying from radius 0.5 to 3.5 over 1.5 seconds.
        if (pType == 1)
        {
            numStars = 12;
            starScale = 0.35f;
            trailingSparklesMultiplier_0 = 0.5f;
            gravityStart = 60f;
            endRadius1 = 3f;
            gravityStart1 = 3f;
            pImageAddToStarImage = 1.25f;
        }
        if (pType == 2)
        {
            numStars = 14;
            starScale = 0.45f;
            trailingSparklesMultiplier_0 = 0.45f;
            gravityStart = 90f;
            endRadius1 = 3.5f;
            gravityStart1 = 3.5f;
            pImageAddToStarImage = 1.5f;
        }
        if (pType == 3)
        {
            numStars = 16;
            starScale = 0.55f;
            trailingSparklesMultiplier_0 = 0.35f;
            gravityStart = 90f;
            endRadius1 = 4f;
            gravityStart1 = 4f;
            pImageAddToStarImage = 2f;
        }

        // Roughly half the bursts spin the other way. In the default tier the spin is 0, so the
        // sign changes nothing there.
        if (Random.Range(-1f, 1f) < 0f)
        {
            gravityStart *= -1f;
        }

        // Stars are spread evenly and offset by half a step. For 12 stars the step is 30 degrees
        // and the angles are 15, 45, ... 345, so none points straight up at 0.
        float angleY = 360f / numStars;
        float curAngle = angleY * 0.5f;

        bool alternate = false;

        for (int l = 0; l < numStars; l++)
        {
            // When no slot is free the star is skipped, but curAngle still advances below, so the
            // remaining stars keep their places and the ring shows a gap.
            int setIndex = findFirstDisabledSparkle();

            if (setIndex >= 0 && setIndex < POOL_SIZE && setIndex < Sparkles.Length && setIndex < sparkleLive.Length && Sparkles[setIndex] != null)
            {
                float multX = 1f;
                float startRD = endRadius0;
                float endRD = endRadius1;
                if (alternate)
                {
                    if (clockwise)
                    {
                        multX = -1f;
                    }
                    if (trailingSparkles_1)
                    {
                        startRD = startRadius1;
                        endRD = gravityStart1;
                    }
                }

                float angleToUse = curAngle;



                // Each star starts with its sprite rotation equal to its direction angle. It has
                // no own-axis spin, because endAlpha is 0, and no vertical offset, because
                // gravityEnd and startRadius0 are both 0. Random frame cycling is on.
                Sparkles[setIndex].GetComponent<SparkleScript>().
                                    receiveData(0, starScale, trailingSparklesMultiplier_0, pMapXP, pMapYP,
                                        curAngle, gravityStart * multX, gravityEnd,
                                        startRadius0, startRD,
                                        endRD, angleToUse, endAlpha * multX,
                                        useScale, addScaleTime, pImageAddToStarImage,
                                        pScaleAccelType, pRadiusAccelType, pAlphaAccelType,
                                        true, false, false);
                // Marking the slot busy before the next iteration is what stops
                // findFirstDisabledSparkle from returning the same slot again.
                sparkleLive[setIndex] = true;
            }

            curAngle += angleY;

            alternate = !alternate;
        }
    }

    /// <summary>
    /// Star burst for a collected component, laid out round the circle like the frame burst. Here
    /// the stars alternate between two radius paths and spin on their own axis, while the ring
    /// itself does not turn (gravityStart is 0). By position, trailingSparklesMultiplier_0 is the
    /// scale growth per second and rotIncr the own spin in degrees per second. useScale and
    /// addScaleTime give alpha 1 to 0, and pImageAddToStarImage is the lifetime.
    /// </summary>
    public void addSparklesForComponentCollected(int pWorthOfComponent, float pMapXP, float pMapYP)
    {
        float useScale = 1f;
        float addScaleTime = 0f;
        float pImageAddToStarImage = 1f;
        int pScaleAccelType = Accelerator.CURVE_ACCEL;
        int pRadiusAccelType = Accelerator.CURVE_DECEL;
        int pAlphaAccelType = Accelerator.CURVE_ACCEL;
        bool clockwise = false;
        bool trailingSparkles_1 = true;
        int numStars = 10;
        float starScale = 0.25f;
        float trailingSparklesMultiplier_0 = 0.1f;
        float gravityStart = 0f;
        float gravityEnd = 0f;
        float startRadius0 = 0f;
        float endRadius0 = 0.5f;
        float endRadius1 = 2f;
        float startRadius1 = 0.25f;
        float gravityStart1 = 4f;

        // pWorthOfComponent 1 to 3 choose larger tiers. Any other value keeps 10 stars, a 1 second
        // life and outer paths ending at 2 and 4.
        if (pWorthOfComponent == 1)
        {
            numStars = 12;
            starScale = 0.3f;
            trailingSparklesMultiplier_0 = 0.2f;
            gravityStart = 0f;
            endRadius1 = 2.25f;
            gravityStart1 = 4.5f;
            pImageAddToStarImage = 1.25f;
        }
        if (pWorthOfComponent == 2)
        {
            numStars = 15;
            starScale = 0.25f;
            trailingSparklesMultiplier_0 = 0.2f;
            gravityStart = 0f;
            endRadius1 = 3f;
            gravityStart1 = 5.25f;
            pImageAddToStarImage = 1.5f;
        }
        if (pWorthOfComponent == 3)
        {
            numStars = 20;
            starScale = 0.3f;
            trailingSparklesMultiplier_0 = 0.2f;
            gravityStart = 0f;
            endRadius1 = 3.5f;
            gravityStart1 = 6f;
            pImageAddToStarImage = 1.75f;
        }

        float angleY = 360f / numStars;
        // Starting at -180 plus half a step spreads the stars from the bottom round the full
        // circle. Worth 2 gives a 24 degree step and angles -168, -144, ... 168.
        float curAngle = -180 + angleY * 0.5f;

        bool alternate = false;

        for (int l = 0; l < numStars; l++)
        {
            int setIndex = findFirstDisabledSparkle();

            if (setIndex >= 0 && setIndex < POOL_SIZE && setIndex < Sparkles.Length && setIndex < sparkleLive.Length && Sparkles[setIndex] != null)
            {
                float multX = 1f;
                float startRD = endRadius0;
                float endRD = endRadius1;
                // Own-axis spin grows with the distance from 0, so stars near the bottom spin
                // fastest. For worth 2, -168 gives -252 degrees per second, 168 gives 252, and the
                // top star at 0 does not spin.
                float rotIncr = curAngle * 1.5f;
                if (alternate)
                {
                    if (clockwise)
                    {
                        multX = -1f;
                    }
                    // Every second star (alternate true) takes the startRadius1 to gravityStart1
                    // path, e.g. 0.25 to 5.25 for worth 2. The others go from 0.5 to endRadius1,
                    // which is 3 for worth 2.
                    if (trailingSparkles_1)
                    {
                        startRD = startRadius1;
                        endRD = gravityStart1;
                    }
                }

                float angleToUse = curAngle;



                // Frame cycling alternates as well: stars on the second path pick a random star
                // frame every frame, and the others step through the star frames in order.
                Sparkles[setIndex].GetComponent<SparkleScript>().
                                    receiveData(0, starScale, trailingSparklesMultiplier_0, pMapXP, pMapYP,
                                        curAngle, gravityStart * multX, gravityEnd,
                                        startRadius0, startRD,
                                        endRD, angleToUse, rotIncr,
                                        useScale, addScaleTime, pImageAddToStarImage,
                                        pScaleAccelType, pRadiusAccelType, pAlphaAccelType,
                                        alternate, !alternate, false);
                sparkleLive[setIndex] = true;
            }

            curAngle += angleY;

            alternate = !alternate;
        }
    }

    /// <summary>
    /// Fan or ring of stars for a collected fruit, scaled by pWorthOfFruit. pFixedStarImage is the
    /// sprite frame, and a negative value means frame 0 with random cycling. By position, starScale
    /// and trailingSparklesMultiplier_0 become the start scale and growth per second, and
    /// xPushFirstSparkle and yPushFirstSparkle the start and end vertical offset. useScale and
    /// addScaleTime give alpha 1 to 0, and pImageAddToStarImage is the lifetime.
    /// </summary>
    public void addSparklesForFruitCollected(int pWorthOfFruit, int pFixedStarImage, float pMapXP, float pMapYP)
    {
        bool cycleImageRandom = false;
        if (pFixedStarImage < 0)
        {
            pFixedStarImage = 0;
            cycleImageRandom = true;
        }


        float useScale = 1f;
        float addScaleTime = 0f;
        float pImageAddToStarImage = 1f;
        int pScaleAccelType = Accelerator.CURVE_ACCEL;
        int pRadiusAccelType = Accelerator.CURVE_DECEL;
        int pAlphaAccelType = Accelerator.CURVE_ACCEL;
        bool trailingSparkles_1 = false;
        // Counts and sizes grow linearly with worth. Worth 3 gives 17 stars of scale 0.325 growing
        // 0.375 per second, with outer radii 2.6 on the first path and 5.2 on the second.
        int numStars = 11 + pWorthOfFruit * 2;
        float starScale = 0.25f + pWorthOfFruit * 0.025f;
        float trailingSparklesMultiplier_0 = 0.3f + pWorthOfFruit * 0.025f;
        float gravityStart = 0.25f + pWorthOfFruit * 0.05f;
        float gravityEnd = 0.2f + pWorthOfFruit * 0.05f;
        float startRadius0 = 0f;
        float endRadius0 = 0.5f;
        float endRadius1 = 2f + pWorthOfFruit * 0.2f;
        float startRadius1 = 0.25f;
        float gravityStart1 = 4f + pWorthOfFruit * 0.4f;
        float angleOfSpread = 90f;

        // Worth 1 or less, and each of the tiers 2 to 5 below, turn on the second path for
        // alternate stars. Tiers 2 to 5 also widen the fan and lengthen the lifetime, up to a full
        // circle over 2 seconds at worth 5. Worth above 5 keeps a 90 degree fan, 1 second and no
        // second path.
        if (pWorthOfFruit <= 1)
        {
            trailingSparkles_1 = true;
        }

        if (pWorthOfFruit == 2)
        {
            pImageAddToStarImage = 1.25f;
            angleOfSpread = 130f;
            trailingSparkles_1 = true;
        }
        if (pWorthOfFruit == 3)
        {
            pImageAddToStarImage = 1.5f;
            angleOfSpread = 160f;
            trailingSparkles_1 = true;
        }
        if (pWorthOfFruit == 4)
        {
            pImageAddToStarImage = 1.75f;
            angleOfSpread = 180f;
            trailingSparkles_1 = true;
        }

        if (pWorthOfFruit == 5)
        {
            pImageAddToStarImage = 2f;
            angleOfSpread = 360f;
            trailingSparkles_1 = true;
        }

        float xPushFirstSparkle = 0f;
        float yPushFirstSparkle = 0f;


        // Unless the image is frame 1, the whole fan sinks over its life: the end vertical offset
        // is -4 times the lifetime, e.g. -6 units over 1.5 seconds at worth 3. Frame 1 instead
        // gets a full circle, no sinking and a single path.
        if (pFixedStarImage != 1)
        {
            xPushFirstSparkle = 0f;
            yPushFirstSparkle = -4f * pImageAddToStarImage;
        }
        else
        {
            angleOfSpread = 360f;
            trailingSparkles_1 = false;
        }

        bool useFixedStyle = false;

        // Frames 11 to 14 (STOP_SIGN to BOMB in SparkleScript.SPARKLE_FRAMES) override the above
        // with a full circle, no sinking and the second path on. useFixedStyle keeps these sprites
        // upright and unspinning, and since they are not star frames they are never cycled either.
        if (pFixedStarImage == 11 || pFixedStarImage == 12 || pFixedStarImage == 13 || pFixedStarImage == 14)
        {
            xPushFirstSparkle = 0f;
            yPushFirstSparkle = 0f;
            angleOfSpread = 360f;
            useFixedStyle = true;
            trailingSparkles_1 = true;
        }

        // The fan is centred on straight up. Worth 3 spreads 160 degrees in steps of about 9.41,
        // from about -75.3 to 75.3.
        float angleY = angleOfSpread / (float)numStars;
        float curAngle = -(angleOfSpread * 0.5f) + angleY * 0.5f;

        bool clockwise = false;


        for (int l = 0; l < numStars; l++)
        {
            int setIndex = findFirstDisabledSparkle();

            if (setIndex >= 0 && setIndex < POOL_SIZE && setIndex < Sparkles.Length && setIndex < sparkleLive.Length && Sparkles[setIndex] != null)
            {
                float startRD = endRadius0;
                float endRD = endRadius1;
                float gravEnd = starScale;
                float gravStart = trailingSparklesMultiplier_0;
                // Own-axis spin is 1.5 degrees per second for each degree off vertical, so the
                // outer stars of the fan spin fastest, in opposite directions.
                float rotateDegreesPerSecond_1 = curAngle * 1.5f;
                if (useFixedStyle)
                {
                    rotateDegreesPerSecond_1 = 0f;
                }
                // clockwise flips on every star, so odd-numbered stars take the second path when
                // it is on. At worth 3 those stars get start scale 0.4, growth 0.35 per second and
                // radius 0.25 to 5.2.
                if (clockwise)
                {
                    if (trailingSparkles_1)
                    {
                        startRD = startRadius1;
                        endRD = gravityStart1;
                        gravEnd = gravityStart;
                        gravStart = gravityEnd;
                    }
                }

                float angleToUse = curAngle;
                if (useFixedStyle)
                {
                    angleToUse = 0f;
                }



                Sparkles[setIndex].GetComponent<SparkleScript>().
                                    receiveData(pFixedStarImage, gravEnd, gravStart, pMapXP, pMapYP,
                                        curAngle, startRadius0, xPushFirstSparkle, yPushFirstSparkle,
                                        startRD, endRD,
                                        angleToUse, rotateDegreesPerSecond_1,
                                        useScale, addScaleTime, pImageAddToStarImage,
                                        pScaleAccelType, pRadiusAccelType, pAlphaAccelType,
                                        cycleImageRandom, false, false);
                sparkleLive[setIndex] = true;
            }

            curAngle += angleY;

            clockwise = !clockwise;
        }
    }

    /// <summary>
    /// Single sparkle placed at random around a gem. It starts at scale 0.4 and shrinks 0.125 per
    /// second. It moves out along the random angle from radius 0 to between 0.75 and 2.25, and
    /// drifts vertically from 0 to useRotation (-1.5 to 1.5). It spins at rotValue degrees per
    /// second from a start rotation equal to its angle, fades 1 to 0 and lives 0.75 to 1.25
    /// seconds.
    /// </summary>
    public void addSparkleForPreCollectedGem(float pMapXP, float pMapYP)
    {
        float useScale = 1f;
        float addScaleTime = 0f;
        float pImageAddToStarImage = 1f + UnityEngine.Random.Range(-0.25f, 0.25f);
        int pScaleAccelType = Accelerator.CURVE_ACCEL;
        int pRadiusAccelType = Accelerator.CURVE_DECEL;
        int pAlphaAccelType = Accelerator.CURVE_ACCEL;


        float startScale = 0.4f;
        float startGrav = -0.125f;
        float endGrav = 0f;
        float radius = 1.5f + UnityEngine.Random.Range(-0.75f, 0.75f);
        float alphaStart = 0f;
        float alphaEnd = 0f;
        float useRotation = UnityEngine.Random.Range(-1.5f, 1.5f) * 1f;
        float angle = UnityEngine.Random.Range(-180f, 180f);

        // When the pool is full, no sparkle is shown for this call.
        int setIndex = findFirstDisabledSparkle();

        if (setIndex >= 0 && setIndex < POOL_SIZE && setIndex < Sparkles.Length && setIndex < sparkleLive.Length && Sparkles[setIndex] != null)
        {
            float rotValue = UnityEngine.Random.Range(-180f, 180f);

            alphaStart = angle;

            Sparkles[setIndex].GetComponent<SparkleScript>().
                                    receiveData(0, startScale, startGrav, pMapXP, pMapYP,
                                        angle, 0f, alphaEnd,
                                        useRotation, endGrav,
                                        radius, alphaStart, rotValue,
                                        useScale, addScaleTime, pImageAddToStarImage,
                                        pScaleAccelType, pRadiusAccelType, pAlphaAccelType,
                                        true, false, false);
            sparkleLive[setIndex] = true;
        }
    }


    /// <summary>
    /// Scatters eight bike-part sprites outward from one point. Each part flies in a random
    /// direction from radius 0.5 to half the visible view width, with its sprite turned to that
    /// same angle. Over 3 seconds it shrinks 0.1 per second and fades 1 to 0. By position,
    /// addScaleTime and pImageAddToStarImage are the alpha 1 and 0, and gravityEnd is the 3 second
    /// lifetime.
    /// </summary>
    public void startComponentFlyaway(float pMapXP, float pMapYP, int pBikeFrameNum, int pWheelType, int pShockType, int pSpringType)
    {
        int bikeFrameImage = 0;
        // For each part type, values 0 to 2 map to their own frame, and any other value, negatives
        // included, maps to the type 3 frame.
        if (pBikeFrameNum == 0)
        {
            bikeFrameImage = (int)SparkleScript.SPARKLE_FRAMES.BIKE_0_PART1;
        }
        else if (pBikeFrameNum == 1)
        {
            bikeFrameImage = (int)SparkleScript.SPARKLE_FRAMES.BIKE_1_PART1;
        }
        else if (pBikeFrameNum == 2)
        {
            bikeFrameImage = (int)SparkleScript.SPARKLE_FRAMES.BIKE_2_PART1;
        }
        else
        {
            bikeFrameImage = (int)SparkleScript.SPARKLE_FRAMES.BIKE_3_PART1;
        }


        int wheelImage = 0;
        if (pWheelType == 0)
        {
            wheelImage = (int)SparkleScript.SPARKLE_FRAMES.WHEEL_0;
        }
        else if (pWheelType == 1)
        {
            wheelImage = (int)SparkleScript.SPARKLE_FRAMES.WHEEL_1;
        }
        else if (pWheelType == 2)
        {
            wheelImage = (int)SparkleScript.SPARKLE_FRAMES.WHEEL_2;
        }
        else
        {
            wheelImage = (int)SparkleScript.SPARKLE_FRAMES.WHEEL_3;
        }


        int springImage = 0;
        if (pSpringType == 0)
        {
            springImage = (int)SparkleScript.SPARKLE_FRAMES.SPRING_0;
        }
        else if (pSpringType == 1)
        {
            springImage = (int)SparkleScript.SPARKLE_FRAMES.SPRING_1;
        }
        else if (pSpringType == 2)
        {
            springImage = (int)SparkleScript.SPARKLE_FRAMES.SPRING_2;
        }
        else
        {
            springImage = (int)SparkleScript.SPARKLE_FRAMES.SPRING_3;
        }


        int shockImage = 0;
        if (pShockType == 0)
        {
            shockImage = (int)SparkleScript.SPARKLE_FRAMES.SHOCK_0;
        }
        else if (pShockType == 1)
        {
            shockImage = (int)SparkleScript.SPARKLE_FRAMES.SHOCK_1;
        }
        else if (pShockType == 2)
        {
            shockImage = (int)SparkleScript.SPARKLE_FRAMES.SHOCK_2;
        }
        else
        {
            shockImage = (int)SparkleScript.SPARKLE_FRAMES.SHOCK_3;
        }

        // Half the camera's visible width, used as the outer radius, so the spread scales with
        // what the view shows.
        float useScale = CameraPlacement.Instance.getViewVisibleWidthUnits() * 0.5f;
        float addScaleTime = 1f;
        float pImageAddToStarImage = 0f;
        float gravityEnd = 3f;
        int pScaleAccelType = Accelerator.CURVE_LINEAR;
        int pRadiusAccelType = Accelerator.CURVE_ACCEL;
        int pAlphaAccelType = Accelerator.CURVE_ACCEL_LASTQUARTER;
        bool clockwise = false;
        bool trailingSparkles_1 = false;
        int numStars = 8;
        float starScale = 1f;
        float trailingSparklesMultiplier_0 = -0.1f;
        float gravityStart = 0;
        float gravityStart0 = 0f;
        float gravityStart1 = 0 * gravityEnd;
        float startRadius0 = 0.5f;
        float endRadius0 = useScale;
        float endRadius1 = 0.5f;
        float startRadius1 = useScale * 1.5f;
        float rotateDegreesPerSecond1 = 0f;
        float rotateDegreesPerSecond0 = 0f;

        int setIndex;

        bool subtractTrailingSparkles = false;

        float curMult = 1f;
        for (int l = 0; l < numStars; l++)
        {
            setIndex = findFirstDisabledSparkle();

            if (setIndex >= 0 && setIndex < POOL_SIZE && setIndex < Sparkles.Length && setIndex < sparkleLive.Length && Sparkles[setIndex] != null)
            {
                curMult = 1f;
                float startRD = startRadius0;
                float endRD = endRadius0;
                if (subtractTrailingSparkles)
                {
                    if (clockwise)
                    {
                        curMult = -1f;
                    }
                    if (trailingSparkles_1)
                    {
                        startRD = endRadius1;
                        endRD = startRadius1;
                    }
                }

                float angleToUse = UnityEngine.Random.Range(-180f, 180f);
                rotateDegreesPerSecond1 = angleToUse;


                int curFrame = 0;
                // Passes 0, 2, 4 and 6 take the frame's four parts, which relies on PART1 to PART4
                // being consecutive in SPARKLE_FRAMES. Passes 1 and 5 are the wheels, 3 the shock
                // and 7 the spring. If no slot is free on a pass, that part is missing.
                if (l == 0)
                {
                    curFrame = bikeFrameImage;
                }
                if (l == 1)
                {
                    curFrame = wheelImage;
                }
                if (l == 2)
                {
                    curFrame = bikeFrameImage + 1;
                }
                if (l == 3)
                {
                    curFrame = shockImage;
                }
                if (l == 4)
                {
                    curFrame = bikeFrameImage + 2;
                }
                if (l == 5)
                {
                    curFrame = wheelImage;
                }
                if (l == 6)
                {
                    curFrame = bikeFrameImage + 3;
                }
                if (l == 7)
                {
                    curFrame = springImage;
                }



                // Random cycling is requested, but SparkleScript only cycles star frames, so each
                // part keeps its image.
                Sparkles[setIndex].GetComponent<SparkleScript>().
                                    receiveData(curFrame, starScale, trailingSparklesMultiplier_0, pMapXP, pMapYP,
                                        angleToUse, gravityStart * curMult, gravityStart0,
                                        gravityStart1, startRD,
                                        endRD, rotateDegreesPerSecond1, rotateDegreesPerSecond0 * curMult,
                                        addScaleTime, pImageAddToStarImage, gravityEnd,
                                        pScaleAccelType, pRadiusAccelType, pAlphaAccelType,
                                        true, false, false);
                sparkleLive[setIndex] = true;
            }

            subtractTrailingSparkles = !subtractTrailingSparkles;
        }


    }
}
