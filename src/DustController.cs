using UnityEngine;

/// <summary>
/// Singleton that keeps a pool of 75 dust particles. A slot is marked free again once its element
/// reports it is no longer live on screen.
/// </summary>
public class DustController : MonoBehaviour {

    public static int POOL_SIZE = 75;
    public static DustController Instance;

    public enum DUST_TYPES : int
    {
        DUST_GRASS = 0, // 0
        DUST_SOIL, // 1
        DUST_SAND, // 2
        DUST_STONE, // 3
        DUST_BRICK, // 4
        DUST_SNOW, // 5
        DUST_ICE // 6
    };

    /// <summary>
    /// The base sprite index for each DUST_TYPES value. Each type has its own block of 8 frames,
    /// and the blocks are not in enum order (brick 24, stone 32, ice 40, snow 48).
    /// </summary>
    private static int[] DUST_BASE_IMAGES = new int[]{ 0, 8, 16, 32, 24, 48, 40 };

    public enum DUST_ANIM_RANGES : int
    {
        SINGLE_FRAME = 0,
        FRAME_0_TO_7,
        FRAME_7_TO_0,
        FRAME_0_TO_3,
        FRAME_3_TO_0,
        FRAME_4_TO_7,
        FRAME_7_To_4
    };

    private bool[] dustItemLive;
    public  GameObject[] DustItems;

    // Use this for initialization
    void Awake()
    {
        // A second controller destroys itself and builds no pool, so only one pool ever exists.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }

        if (Instance == this)
        {
            GameObject dustPrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/DustElement") as GameObject;
            DustItems = new GameObject[POOL_SIZE]; // Ugly hack
            dustItemLive = new bool[POOL_SIZE];
            for (int i = 0; i < POOL_SIZE; i++)
            {
                dustItemLive[i] = false;
                DustItems[i] = Instantiate(dustPrefab) as GameObject;
                DustItems[i].GetComponent<DustElementScript>().DisableItem();
            }
        }
    }

    // 
    // Returns -1 if not found, index of array item if found
    public int findFirstDisabledItem()
    {
        int foundInFollowingArrayIdx = -1;
        for (int i = 0; i < dustItemLive.Length; i++)
        {
            if (!dustItemLive[i] && DustItems[i] != null)
            {
                foundInFollowingArrayIdx = i;
                i = dustItemLive.Length;
            }
        }
        return foundInFollowingArrayIdx;
    }


    // Update is called once per frame
    void LateUpdate()
    {

        // Free up items that are no longer live on screen
        // oh god this long check for sanity purposes... I hate myself
        if (DustItems != null && DustItems.Length == dustItemLive.Length)
        {
            for (int i = 0; i < DustItems.Length; i++)
            {
                // Slots are freed only in LateUpdate. Dust added earlier in the same frame cannot
                // reuse slots that finished during that frame.
                if (dustItemLive[i] && DustItems[i] != null && !DustItems[i].GetComponent<DustElementScript>().isLiveOnScreen())
                {
                    dustItemLive[i] = false;
                }
            }
        }
    }

    // This is a big method that wrappers the DustScript receiveData method
    // for the purpose of readablity and to serve as a good example
    // of what receiveData() expects

    // Specify dust type based on enum DustController.DUST_TYPES. Pass the enum as integer.
    // Specify dust animation range by enum DustController.DUST_ANIM_RANGES. Pass as integer.
    // add dust passes a single frame argument explicitly, since it can be useful for various other effects.
    public void addDust(int pDustType,
        int pDustAnimRange,
        int pDustAnimSingleFrame,
        float pMapXPCtr,
        float pMapYPCtr,
        float pMapXpVarianceRange,
        float pStartXSpeedPerSec, float pStartYSpeedPerSec,
        float pEndXSpeedPerSec, float pEndYSpeedPerSec,
        int pMinElementsToAdd, int pMaxElementsToAdd,
        float pTimeToExistFor, float pTimeVarianceRange)
    {

        // An unknown dust type falls back to base 0.
        int baseIdx = 0;
        if (pDustType >= 0 && pDustType < DUST_BASE_IMAGES.Length)
        {
            baseIdx = DUST_BASE_IMAGES[pDustType];
        }

        // Calculate image indeces
        // relatively to base index
        int givenFirstFrame = 0;
        int givenLastFrame = 0;
        // Range values 0..6 follow DUST_ANIM_RANGES. An unknown value leaves both frames at 0, so
        // only the base image is shown. The first frame can be greater than the last when the
        // animation plays in reverse.
        if (pDustAnimRange == 0)
        {
            givenFirstFrame = pDustAnimSingleFrame;
            givenLastFrame = givenFirstFrame;
        } else if (pDustAnimRange == 1)
        {
            givenFirstFrame = 0;
            givenLastFrame = 7;
        } else if (pDustAnimRange == 2)
        {
            givenFirstFrame = 7;
            givenLastFrame = 0;
        } else if (pDustAnimRange == 3)
        {
            givenFirstFrame = 0;
            givenLastFrame = 3;
        } else if (pDustAnimRange == 4)
        {
            givenFirstFrame = 3;
            givenLastFrame = 0;
        } else if (pDustAnimRange == 5)
        {
            givenFirstFrame = 4;
            givenLastFrame = 7;
        } else if (pDustAnimRange == 6)
        {
            givenFirstFrame = 7;
            givenLastFrame = 4;
        }

        // apply base image number
        int firstFrameIdx = givenFirstFrame + baseIdx;
        int lastFrameIdx = givenLastFrame + baseIdx;

        // Tweens and time
        int scaleInCurveType = Accelerator.CURVE_ACCEL;
        int alphaInCurveType = Accelerator.CURVE_ACCEL;
        int scaleOutCurveType = Accelerator.CURVE_DECEL;
        int alphaOutCurveType = Accelerator.CURVE_DECEL;

        // Try to find free dust within sensible iteration
        int dustElementsToAddOfScreen = pMinElementsToAdd;
        if (pMaxElementsToAdd > pMinElementsToAdd)
        {
            // Adds a random whole number from 0 to (max - min), so min 2 and max 5 gives 2..5
            // elements. When max is not above min, exactly min elements are added.
            float langdRandom = UnityEngine.Random.Range(0, pMaxElementsToAdd - pMinElementsToAdd + 0.99f);
            dustElementsToAddOfScreen = dustElementsToAddOfScreen + (int)UnityEngine.Mathf.Floor(langdRandom);
        }
        float baseRotation = 0;
        float zMapSpeed = -2.0f;
        float baseSX = 0.5f;
        float baseSY = 0.25f;
        for (int i = 0; i < dustElementsToAddOfScreen; i++)
        {
            // When the pool is full, the remaining elements in this burst are skipped, and each of
            // them still scans the pool.
            int freeItemIdx = findFirstDisabledItem();
            // Double checking, should be always pass
            if (freeItemIdx >= 0 && freeItemIdx < POOL_SIZE && freeItemIdx < DustItems.Length && freeItemIdx < dustItemLive.Length && DustItems[freeItemIdx] != null)
            {
                float mapXP = pMapXPCtr + UnityEngine.Random.Range(-pMapXpVarianceRange, pMapXpVarianceRange);
                // The start Y is always 0.1 to 0.2 below the given centre.
                float mapYP = pMapYPCtr + UnityEngine.Random.Range(-0.2f, -0.1f);

                // Ranomd selection of pre-arranged image in the middle of animation:
                // skip first and last images
                float dustFloat = UnityEngine.Random.Range(0f, 3.99f);
                int startFrom = (int)UnityEngine.Mathf.Floor(dustFloat);
                dustFloat = UnityEngine.Random.Range(0f, 3.99f);
                int startTo = (int)UnityEngine.Mathf.Floor(dustFloat);

                float sX = baseSX + UnityEngine.Random.Range(-(baseSX * 0.5f), (baseSX * 0.5f));
                float sY = baseSY + UnityEngine.Random.Range(-(baseSY * 0.75f), (baseSY * 0.75f));

                float dustLifeTime = pTimeToExistFor + UnityEngine.Random.Range(-pTimeVarianceRange, pTimeVarianceRange);
                // The Z speed is scaled by the lifetime. For example, a 0.5 s lifetime gives -1.
                float zMapSpeedPerSecond = zMapSpeed * dustLifeTime;

                // Each start and end speed gets up to plus or minus half of its own size. For
                // example, 4 becomes something in 2..6 and -4 something in -6..-2, so the sign
                // never flips. A speed of 0 stays 0.
                float takeWithinSpeedAbsRangeX = pStartXSpeedPerSec;
                float tmpRandomAbsRange = takeWithinSpeedAbsRangeX;
                if (takeWithinSpeedAbsRangeX < 0)
                {
                    tmpRandomAbsRange = -takeWithinSpeedAbsRangeX;
                }
                takeWithinSpeedAbsRangeX = takeWithinSpeedAbsRangeX + UnityEngine.Random.Range(-(tmpRandomAbsRange * 0.5f), (tmpRandomAbsRange) * 0.5f);

                float takeWithinSpeedAbsRangeY = pStartYSpeedPerSec;
                tmpRandomAbsRange = takeWithinSpeedAbsRangeY;
                if (takeWithinSpeedAbsRangeY < 0)
                {
                    tmpRandomAbsRange = -takeWithinSpeedAbsRangeY;
                }
                takeWithinSpeedAbsRangeY = takeWithinSpeedAbsRangeY + UnityEngine.Random.Range(-(tmpRandomAbsRange * 0.5f), (tmpRandomAbsRange) * 0.5f);

                float takeWithinSpeedAbsRangeEndX = pEndXSpeedPerSec;
                tmpRandomAbsRange = takeWithinSpeedAbsRangeEndX;
                if (takeWithinSpeedAbsRangeEndX < 0)
                {
                    tmpRandomAbsRange = -takeWithinSpeedAbsRangeEndX;
                }
                takeWithinSpeedAbsRangeEndX = takeWithinSpeedAbsRangeEndX + UnityEngine.Random.Range(-(tmpRandomAbsRange * 0.5f), (tmpRandomAbsRange) * 0.5f);

                float takeWithinSpeedAbsRangeEndY = pEndYSpeedPerSec;
                tmpRandomAbsRange = takeWithinSpeedAbsRangeEndY;
                if (takeWithinSpeedAbsRangeEndY < 0)
                {
                    tmpRandomAbsRange = -takeWithinSpeedAbsRangeEndY;
                }
                takeWithinSpeedAbsRangeEndY = takeWithinSpeedAbsRangeEndY + UnityEngine.Random.Range(-(tmpRandomAbsRange * 0.5f), (tmpRandomAbsRange) * 0.5f);

                float startRotation = UnityEngine.Random.Range(-180f, 180f);
                float maxRotationPlusMinus = UnityEngine.Random.Range(-180f, 180f);

                DustItems[freeItemIdx].GetComponent<DustElementScript>().receiveData(
                        mapXP, // X in Map to use
                        mapYP, // Y Screen Map plexus that is used as the source point of the effect; affects speed on Z plane.
                        firstFrameIdx, // Array element from CollectableBikePiecesAndEffects on first frame to show
                        lastFrameIdx, // Array element from CollectableBikePiecesAndEffects on last frame to show
                        startFrom, // Rnority that can be used: change start range of final anim frames (0 will start from first, max 3, mid range is between 0-3), useful when reusing same values be them at slightly randomized speed and timing and size
                        sX, // Start scale scalar
                        sY, //
                        startTo, // Priority that can be used: change end range of final anim frames (4 will start from fourth animation frames, max 7)
                        baseRotation, // Starting rotation offset, add randomized effect yourself
                        zMapSpeedPerSecond, // Good figures would be 2, 4, 6, 8 – Or reuse speed per second, if speed will be heavily customized elsewhere.
                        alphaInCurveType, // METHOD = Accelerator.CURVE_ACCEL  |  Accelerator.CURVE_DECEL  |  Accelerator.STOPP_ACCEL_CURVE_ACCEL_DECEL  |  Accelerator.CURVE_EXP_RISE  |  Accelerator.CURVE_EXP_FALL   |  Accelerator.BOUNCE_IN  |  Accelerator.CURVE_BEZIER3     |  Accelerator.CURVE_ACCEL_LATE_HEAVY  |  Accelerator.CURVE_DECEL_HEAVY_EARLY  |  Accelerator.CURVE_DECEL_BOUNCE    |  Accelerator.CURVE_LINEAR  |  Accelerator.CURVE_ACCEL_BOUNCE  |  Accelerator.CURVE_TO_MID_AND_BACK  |  Accelerator.CURVE_LINEAR_BACK
                        takeWithinSpeedAbsRangeX, // Start speed per second speed only scales env effect
                        takeWithinSpeedAbsRangeY, // ditto like above for x
                        takeWithinSpeedAbsRangeEndX, // end point speed per second speed only scales env effect
                        takeWithinSpeedAbsRangeEndY, // ditto like above for speed y
                        scaleOutCurveType, // METHOD = Accelerator.CURVE_ACCEL  |  Accelerator.CURVE_DECEL  |  Accelerator.STOPP_ACCEL_CURVE_ACCEL_DECEL  |  Accelerator.CURVE_EXP_RISE  |  Accelerator.CURVE_EXP_FALL   |  Accelerator.BOUNCE_IN  |  Accelerator.CURVE_BEZIER3     |  Accelerator.CURVE_ACCEL_LATE_HEAVY  |  Accelerator.CURVE_DECEL_HEAVY_EARLY  |  Accelerator.CURVE_DECEL_BOUNCE    |  Accelerator.CURVE_LINEAR  |  Accelerator.CURVE_ACCEL_BOUNCE  |  Accelerator.CURVE_TO_MID_AND_BACK  |  Accelerator.CURVE_LINEAR_BACK
                        alphaOutCurveType, // METHOD = Accelerator.CURVE_ACCEL  |  Accelerator.CURVE_DECEL  |  Accelerator.STOPP_ACCEL_CURVE_ACCEL_DECEL  |  Accelerator.CURVE_EXP_RISE  |  Accelerator.CURVE_EXP_FALL   |  Accelerator.BOUNCE_IN  |  Accelerator.CURVE_BEZIER3     |  Accelerator.CURVE_ACCEL_LATE_HEAVY  |  Accelerator.CURVE_DECEL_HEAVY_EARLY  |  Accelerator.CURVE_DECEL_BOUNCE    |  Accelerator.CURVE_LINEAR  |  Accelerator.CURVE_ACCEL_BOUNCE  |  Accelerator.CURVE_TO_MID_AND_BACK  |  Accelerator.CURVE_LINEAR_BACK
                        startRotation, // start rotation
                        maxRotationPlusMinus, // max rotation
                        Accelerator.CURVE_LINEAR, // Special alpha tween that is normally used as the main tween instead of alpha, however, can be used for other purposes as well as this one now
                        UnityEngine.Random.Range(-180f, 180f), // start angle of travel for particle, gives a nice burst effect if there's more than one dust elementsets
                        1, // Special dust element ignition scale, this is separate from max scale scalar that's based on basic szes multilpied by this value, needs a number though
                        0, // Special dust element ignition delay time, delays ignition of particle animation after particle itself has been added to screen
                        scaleInCurveType, // METHOD = Accelerator.CURVE_ACCEL  |  Accelerator.CURVE_DECEL  |  Accelerator.STOPP_ACCEL_CURVE_ACCEL_DECEL  |  Accelerator.CURVE_EXP_RISE  |  Accelerator.CURVE_EXP_FALL   |  Accelerator.BOUNCE_IN  |  Accelerator.CURVE_BEZIER3     |  Accelerator.CURVE_ACCEL_LATE_HEAVY  |  Accelerator.CURVE_DECEL_HEAVY_EARLY  |  Accelerator.CURVE_DECEL_BOUNCE    |  Accelerator.CURVE_LINEAR  |  Accelerator.CURVE_ACCEL_BOUNCE  |  Accelerator.CURVE_TO_MID_AND_BACK  |  Accelerator.CURVE_LINEAR_BACK
                        dustLifeTime);
                // The slot is marked live only after receiveData, so findFirstDisabledItem on the
                // next loop pass picks a different slot.
                dustItemLive[freeItemIdx] = true;

            }
        }


    }
}
