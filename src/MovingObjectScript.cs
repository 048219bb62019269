/*
 * A background creature that kills the bike on contact. Once enableCreature has given it a type, a
 * base position and cycle timing, each Update turns the current point in its cycle into a
 * position, scale and animation frame for that creature type. Update can play sounds when the
 * creature is within the camera's vertical view, then calls SetRenderDetails, which pushes sprite,
 * transform and colour to Unity and writes only the values that changed. receiveTimerCount keeps
 * the cycle time in step with the level clock, and setCapsule fits the CapsuleCollider2D from
 * per-image capsule tables. A creatureType of -1 means unassigned; disableCreature sets it and
 * deactivates the object.
 */
using System;
using UnityEngine;



    /**
     * These are creatures in the background that make the bike explode if the player hits them.
     * 
     * The sprites for each creature type are set on this object, and we only use the current image for that creature.
     * 
     * This should not follow the camera. It's just a guy out there that has a certain rect in which it can move, 
     * and that's where it is. 
     * 
     * 
     * */
public class MovingObjectScript : MonoBehaviour {

        /// <summary>
        /// Frame arrays are indexed by currentImageForType, so each array's order must match the
        /// image enum of the same creature type; SetRenderDetails chooses the array from
        /// creatureType.
        /// </summary>
        public Sprite[] SpiderLine_Frames;
        public Sprite[] SpiderBody_Frames;
        public Sprite[] Caterpillar_Frames;
        public Sprite[] Bird_Frames;
        public Sprite[] Penguin_Frames;
        public Sprite[] Unknown_Frames;

        /// <summary>
        /// Each image enum value is an index into both the creature's frame array and its capsule
        /// table, so reordering an enum shifts both lookups.
        /// </summary>
        public enum SPIDERLINE_IMAGES {BASIC_LINE};
        public enum SPIDER_BODY_IMAGES {UP_EYES_CTR, UP_EYES_LFT, UP_EYES_RGT, DOWN_EYES_CTR, DOWN_EYES_LFT, DOWN_EYES_RGT};
        public enum CATERPILLAR_IMAGES { RT_FLAT, RT_MID, RT_UP, LF_FLAT, LF_MID, LF_UP};
        public enum BIRD_IMAGES {FRAME_1, FRAME_2, FRAME_3, FRAME_4, FRAME_5, FRAME_6};
        public enum PENGUIN_IMAGES {LEFT_FULL, LEFT_APPEAR_2, LEFT_APPEAR_1, RIGHT_FULL, RIGHT_DISAPPEAR_1, RIGHT_DISAPPEAR_2};
        public enum UNKNOWN_IMAGES {DONTKNOW};

        /// <summary>
        /// creatureType holds these values as ints, and they index MOVE_RANGE_FROM_BASEPOS records
        /// and SORT_ORDER, so their order must match those tables.
        /// </summary>
        public enum CREATURE_TYPES {SPIDERS_LINE, SPIDER_BODY, CATERPILLAR, BIRD, PENGUIN, UNKNOWN};

        //helpers for the capsule structure
        private static float CAPSULE_HORIZ = 1.0f;
        /// <summary>
        /// SetCapsuleToKnown compares only against CAPSULE_HORIZ, so this value and any other
        /// non-horizontal value give a vertical capsule.
        /// </summary>
        private static float CAPSULE_VERT = -1.0f;
        /// <summary>
        /// Five floats per capsule record: direction, offset x, offset y, size x, size y.
        /// </summary>
        private static int CAPSULE_DATA_STRIDE = 5;

        //Enumed capsule data arrays. Each should list up all [horiz/vert], [offsetx], [offsety], [sizex], [sizey], in this order.
        //From this data, the capsule is suited to the current creature image.
        private static float[] SPIDERLINE_CAPSULES = { CAPSULE_VERT, 0, 0, .08f, 1 };
        /// <summary>
        /// All six spider body images share one capsule, so the eye direction never changes the
        /// collider.
        /// </summary>
        private static float[] SPIDER_BODY_CAPSULES = { CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.76f, .60f
                                                      };
        /// <summary>
        /// One record per CATERPILLAR_IMAGES value; the capsule gets narrower and taller as the
        /// body arches, e.g. RT_FLAT is 0.76 by 0.27 and RT_UP is 0.42 by 0.54.
        /// </summary>
        private static float[] CATERPILLAR_CAPSULES = { CAPSULE_HORIZ, 0, -0.33f, 0.76f, .27f,
                                                       CAPSULE_HORIZ, 0, -0.27f, 0.64f, .39f,
                                                       CAPSULE_HORIZ, 0, -0.21f, 0.42f, .54f,
                                                       CAPSULE_HORIZ, 0, -0.33f, 0.76f, .27f,
                                                       CAPSULE_HORIZ, 0, -0.27f, 0.64f, .39f,
                                                       CAPSULE_HORIZ, 0, -0.12f, 0.42f, .54f};
        /// <summary>
        /// One record per bird frame, following the wing position.
        /// </summary>
        private static float[] BIRD_CAPSULES = {CAPSULE_HORIZ, 0, -0.03f, 0.79f, .55f,
                                               CAPSULE_HORIZ, 0, 0.06f, 0.79f, .55f,
                                               CAPSULE_HORIZ, 0, 0f, 0.79f, .50f,
                                               CAPSULE_HORIZ, 0, -0.03f, 0.72f, .62f,
                                               CAPSULE_HORIZ, 0, 0.09f, 0.81f, .37f,
                                               CAPSULE_HORIZ, 0, -0.02f, 0.81f, .37f};
        /// <summary>
        /// Vertical penguin capsules, shifted +0.03 in x for the three left-facing images and -0.03
        /// for the three right-facing ones.
        /// </summary>
        private static float[] PENGUIN_CAPSULES = {CAPSULE_VERT, 0.03f, -0.03f, .51f, .87f,
                                                  CAPSULE_VERT, 0.03f, -0.03f, .51f, .87f,
                                                  CAPSULE_VERT, 0.03f, -0.03f, .51f, .87f,
                                                  CAPSULE_VERT, -0.03f, -0.03f, .51f, .87f,
                                                  CAPSULE_VERT, -0.03f, -0.03f, .51f, .87f,
                                                  CAPSULE_VERT, -0.03f, -0.03f, .51f, .87f };
        /// <summary>
        /// Only image 0 has a record here; any other image index fails the bounds check in
        /// setCapsule and leaves the collider as it was.
        /// </summary>
        private static float[] UNKNOWN_CAPSULES = { CAPSULE_HORIZ, 0, 0, 1, 1
                                                     };

        /// <summary>
        /// -1 means no creature is assigned; otherwise a CREATURE_TYPES value. currentImageForType
        /// indexes the frame and capsule tables for that type.
        /// </summary>
        private int creatureType;
        private int currentImageForType;
        /// <summary>
        /// Working values that Update writes each frame and SetRenderDetails copies to the
        /// Transform.
        /// </summary>
        private float mapXpCurrent;
        private float mapYpCurrent;
        private float xScaleCurrent;
        private float yScaleCurrent;
        private float rotationCurrent;

        /// <summary>
        /// Base position after the 0.5 raise that caterpillars and penguins get; the spider line
        /// also measures its top and bottom limits from mapYpMaster.
        /// </summary>
        private float mapXpMaster;//need to save this value for caterpillars to make them wiggle around that.
        private float mapYpMaster;///ditto

        //readonly
        private float mapXpRangeMin;
        /// <summary>
        /// Absolute limits, equal to the base position plus the type's MOVE_RANGE_FROM_BASEPOS
        /// offsets; each Ctr value is the midpoint of its min and max.
        /// </summary>
        private float mapXpRangeMax;
        private float mapXpRangeCtr;
        private float mapYpRangeMin;
        private float mapYpRangeMax;
        private float mapYpRangeCtr;

        //sprite colour, only pushed to the renderer when it changes.
        private float curColorR;
        /// <summary>
        /// enableCreature sets all four to 1 (opaque white).
        /// </summary>
        private float curColorG;
        private float curColorB;
        private float curColorA;

        /// <summary>
        /// Start at -1 so the first SetRenderDetails after enabling sees a difference and writes
        /// the colour.
        /// </summary>
        private float prevColorR;
        private float prevColorG;
        private float prevColorB;
        private float prevColorA;

        //for caching sprite data set the first time this thing appears.
        private float mapXpPrevFrame;
        private float mapYpPrevFrame;
        private float xScalePrevFrame;
        private float yScalePrevFrame;
        private float rotationPrevFrame;


        private int levelNum;
        private int indexInMap;
        /// <summary>
        /// Seconds into the current cycle. Only receiveTimerCount writes it; Update reads it but
        /// does not advance it, so motion follows whatever times are passed in.
        /// </summary>
        private float timeInCycleCurrent;//helper to avoid the need to call other classes. 
        private float startTimeOffset;//helper to avoid the need to call other classes. Prevents spawning them all at once. 
        private float cycleTimeTotal;//helper to avoid the need to call other classes. 
        private float timeSinceLevelStarted;

        /// <summary>
        /// Countdown in seconds to the next random eye change for the spider body.
        /// </summary>
        private float timeTillRandomAnimChange;//spiders do random caw caw thing
        private float maxTimeTillRandomAnimChange;//max time for that

        /// <summary>
        /// Last caterpillar step phase (0 to 1), kept so a movement step happens once, on the frame
        /// that enters a new quarter.
        /// </summary>
        private float caterpillerPrevFractionOfSecond;

        /// <summary>
        /// Accumulates frame time for wing frames. birdCentreXP is the x centre that both the bird
        /// and the penguin move around, and flipXScale mirrors the sprite horizontally.
        /// </summary>
        private float birdFlapTimeCur;
        private float birdCentreXP;
        private bool flipXScale;

        /// <summary>
        /// Previous frame, facing or stage, used to play a sound only on a change; -1 means no
        /// previous value, which keeps the first Update silent for caterpillars and penguins.
        /// </summary>
        private int prevCaterpillarFrame;
        private bool prevBirdFlip;
        private int prevPenguinStage;
        private int curPenguinStage;

        /// <summary>
        /// Sorting order per creature type; the spider body (index 1) draws above the others,
        /// including its own line.
        /// </summary>
        static int[] SORT_ORDER = { 0, 1, 0, 0, 0, 0 };

        //Placement arrays for what the cycle will do.
        /** 
         * NOTE THAT SPIDERBODY STARTS 2.5 ABOVE (just +2.5) THE TOP OF THIS RANGE. OR SO.
         * Also, caterpillar extends a bit 'lower,' after design. And penguin extends a bit higher.
         * */
        static int RANGE_IDX_X_MIN = 0; static int RANGE_IDX_X_MAX = 1; static int RANGE_IDX_Y_MIN = 2; static int RANGE_IDX_Y_MAX = 3;
        /// <summary>
        /// Four floats per creature type, in the order of the RANGE_IDX constants.
        /// </summary>
        static int RANGE_ARRAY_STRIDE = 4;
        /// <summary>
        /// Four floats per creature (xmin, xmax, ymin, ymax) as offsets from the base position.
        /// enableCreature reads the record at creatureType*RANGE_ARRAY_STRIDE.
        /// </summary>
        static float[] MOVE_RANGE_FROM_BASEPOS = {  0f,0f,-1f,1.5f,//SpiderLine
                                                    0f,0f,-1f,1.5f,//Spider
                                                    -4f,4f,0f,0f,//Caterpillar
                                                    -4f,4f,0f,0f,//Bird/crow
                                                    -4f,4f,0f,0f,
                                                    0,0,0,0};//unknown

        /// <summary>
        /// 0.1 s per wing frame, so the six frames repeat every 0.6 s.
        /// </summary>
        static float BIRD_FLAP_TIME_PER_FRAME = 0.1f;

	// Use this for initialization
	void Awake () {
        // Marks the object unassigned until enableCreature gives it a type.
        creatureType = -1;
    }

    public bool isCreatureAssigned() {
        if (creatureType >= 0)
        {
            return true;
        }
        else {
            return false;
        }
    }


    /// <summary>
    /// Resets the type to unassigned and deactivates the GameObject, which also stops Update from
    /// running.
    /// </summary>
    public void disableCreature() {
        creatureType = -1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing if the object has no CapsuleCollider2D.
    /// </summary>
    private void SetCapsuleToKnown(float pDir,float pOffX,float pOffY,float pSizeX, float pSizeY) {
        if (GetComponent<CapsuleCollider2D>() != null)
        {
            if (pDir == CAPSULE_HORIZ)
            {
                GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Horizontal;
            }
            else
            {
                GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Vertical;
            }

            GetComponent<CapsuleCollider2D>().offset  = new Vector2(pOffX,pOffY);
            GetComponent<CapsuleCollider2D>().size = new Vector2(pSizeX,pSizeY);
        }
    }


    //sets the current capsule over again.
    public void setCapsule() {
        // The record starts at image index times 5. For example, a caterpillar at LF_UP (5) reads
        // entries 25 to 29: horizontal, offset (0, -0.12), size (0.42, 0.54). Within this file
        // setCapsule is called only from enableCreature, when the image index is 0.
        if (isCreatureAssigned())
        {
            //index into the array of capsule data. 
            int arrayIdx = currentImageForType * CAPSULE_DATA_STRIDE;

            //if a capsule is defined...
            float[] localArray = null;
            if (creatureType == (int)CREATURE_TYPES.SPIDERS_LINE)
            {
                localArray = SPIDERLINE_CAPSULES;
            }else if (creatureType == (int) CREATURE_TYPES.SPIDER_BODY){
                localArray = SPIDER_BODY_CAPSULES;
            }
            else if (creatureType == (int)CREATURE_TYPES.CATERPILLAR)
            {
                localArray = CATERPILLAR_CAPSULES;
            }
            else if (creatureType == (int)CREATURE_TYPES.BIRD)
            {
                localArray = BIRD_CAPSULES;
            }
            else if (creatureType == (int)CREATURE_TYPES.PENGUIN)
            {
                localArray = PENGUIN_CAPSULES;
            }
            else if (creatureType == (int)CREATURE_TYPES.UNKNOWN)
            {
                localArray = UNKNOWN_CAPSULES;
            }
                // The whole five-float record must fit in the array. A spider line at image 1
                // gives index 5, and 5+4 is past the end of its 5-entry table, so the collider is
                // left unchanged.
                if (localArray != null && arrayIdx >= 0 && (arrayIdx + (CAPSULE_DATA_STRIDE-1)) < localArray.Length)
                {
                    SetCapsuleToKnown(localArray[arrayIdx], localArray[arrayIdx+1], localArray[arrayIdx+2], localArray[arrayIdx+3], localArray[arrayIdx + 4]);
                }

            return;
        }
    }

    /// <summary>
    /// Assigns a creature type and resets every animation and sound field; a negative pType
    /// disables the object instead. pStartTimeInMap offsets this creature within the shared cycle,
    /// and pTimeSinceLevelStarted sets its starting phase.
    /// </summary>
    public void enableCreature(int pType, int pLevelNum, int pIndexInMap, float pMapXp, float pMapYp, float pCycleTimeTotal, float pStartTimeInMap, float pTimeSinceLevelStarted) {
        if (pType < 0) {
            disableCreature();
            return;
        }

        creatureType = pType;
        currentImageForType = 0;//just to not crash if there's some weird animating thing (just in case!)

        //caterpillar and penguin are raised a little.
        if (creatureType == (int) CREATURE_TYPES.CATERPILLAR || creatureType == (int) CREATURE_TYPES.PENGUIN) {
            // The raise is applied before the base is stored, so the ranges and birdCentreXP all
            // derive from the raised y.
            pMapYp += 0.5f;
        }

        mapXpMaster = pMapXp;
        mapYpMaster = pMapYp;
        birdCentreXP = pMapXp;
        mapXpCurrent = mapXpMaster;
        mapYpCurrent = mapYpMaster;
        xScaleCurrent = 1f;
        yScaleCurrent = 1f;
        rotationCurrent = 0f;

        // Example: a caterpillar with base x 10 gets x range 6 to 14 and centre 10; a spider body
        // with base y 3 gets y range 2 to 4.5.
        mapXpRangeMin = mapXpMaster + MOVE_RANGE_FROM_BASEPOS[creatureType*RANGE_ARRAY_STRIDE + RANGE_IDX_X_MIN];
        mapXpRangeMax = mapXpMaster + MOVE_RANGE_FROM_BASEPOS[creatureType*RANGE_ARRAY_STRIDE + RANGE_IDX_X_MAX];
        mapXpRangeCtr = mapXpRangeMin + (mapXpRangeMax - mapXpRangeMin)*0.5f;

        mapYpRangeMin = mapYpMaster + MOVE_RANGE_FROM_BASEPOS[creatureType*RANGE_ARRAY_STRIDE + RANGE_IDX_Y_MIN];
        mapYpRangeMax = mapYpMaster + MOVE_RANGE_FROM_BASEPOS[creatureType*RANGE_ARRAY_STRIDE + RANGE_IDX_Y_MAX];
        mapYpRangeCtr = mapYpRangeMin + (mapYpRangeMax - mapYpRangeMin) * 0.5f;


        levelNum = pLevelNum;
        indexInMap = pIndexInMap;
        startTimeOffset = pStartTimeInMap;
        cycleTimeTotal = pCycleTimeTotal;
        // Must follow the assignments of cycleTimeTotal and startTimeOffset, since
        // receiveTimerCount divides by one and adds the other.
        receiveTimerCount(pTimeSinceLevelStarted);//sets the time in cycle, out of pTimeSinceLevelStarted. 

        curColorR = 1f;
        curColorG = 1f;
        curColorB = 1f;
        curColorA = 1f;

        //set for caching/optimization later
        mapXpPrevFrame = -1000; mapYpPrevFrame = -1000;
        xScalePrevFrame = 0; yScalePrevFrame = 0;
        // Sentinel values chosen to differ from the starting position, scale 1 and rotation 0.
        rotationPrevFrame = 10000;

        prevColorR = -1f;
        prevColorG = -1f;
        prevColorB = -1f;
        prevColorA = -1f;

        //spider's random animation (happens to any of them which have the animation, but just basically for him)
        timeTillRandomAnimChange = UnityEngine.Random.Range(0f, 3f);
        // The first spider eye change comes at a random time between 0 and 3 s, so spiders that
        // are enabled together do not change eyes together.
        maxTimeTillRandomAnimChange = 3;

        //caterpillar
        caterpillerPrevFractionOfSecond = 0;

        //bird
        birdFlapTimeCur = 0f;
        flipXScale = false;

        //caterpillar sounds
        prevCaterpillarFrame = -1;

        //bird sounds
        prevBirdFlip = false;

        //penguin things
        prevPenguinStage = -1;
        curPenguinStage = -1;


        // Activation and the collider fit come last, after all state is set, so the first Update
        // sees a complete creature.
        gameObject.SetActive(true);
        setCapsule();
        return;
    }

    //call upon initial enabling, and also occasionally thereafter, so all sound-effects and timing are synched.
    //pTimeSinceLevelStarted should be in seconds. 
    public void receiveTimerCount(float pTimeSinceLevelStarted) {
        timeSinceLevelStarted = pTimeSinceLevelStarted;
        // Takes the position within the current cycle, adds this creature's start offset, then
        // wraps. Example: cycle 4, time 10, offset 3 gives 2 full cycles, remainder 2, plus 3 = 5,
        // and the loop wraps this to 1.
        int t_numCycles = (int) Mathf.Floor(pTimeSinceLevelStarted / cycleTimeTotal);
        float t_amountInCurCycle = pTimeSinceLevelStarted - ( (float)t_numCycles*cycleTimeTotal );
        timeInCycleCurrent = t_amountInCurCycle + startTimeOffset;

        // Wraps at most five times, so an offset of more than five cycles leaves a value at or
        // above cycleTimeTotal, which Update clamps to the end of the cycle.
        for (int t_cnt = 5; (timeInCycleCurrent >= cycleTimeTotal) && (t_cnt>0); t_cnt--) {
            timeInCycleCurrent -= cycleTimeTotal;
        }
        
    }

    public int getCreatureType()
    {
        return creatureType;
    }

    public int getCreatureImageNum() {
        return currentImageForType;
    }

    public float getMapXpMin()
    {
        return mapXpRangeMin;
    }
    public float getMapXpCurrent()
    {
        return mapXpCurrent;
    }
    public float getMapXpMax()
    {
        return mapXpRangeMax;
    }

    public float getMapYpMin()
    {
        return mapYpRangeMin;
    }
    public float getMapYpCurrent()
    {
        return mapYpCurrent;
    }
    public float getMapYpMax()
    {
        return mapYpRangeMax;
    }

    public int getIndexInMap() {
        return indexInMap;
    }


    //cache SpriteRenderer data.
    public void SetRenderDetails()
    {
        // Resolves the frame array for the creature type and then writes only the renderer and
        // transform values that differ from what was last written.
        Transform t_transform = GetComponent<Transform>();
        SpriteRenderer t_spriteRenderer = GetComponent<SpriteRenderer>();
        Sprite[] t_frames = null;

        if (getCreatureType() == (int)CREATURE_TYPES.SPIDERS_LINE)
        {
            t_frames = SpiderLine_Frames;
        }else if(getCreatureType() == (int)CREATURE_TYPES.SPIDER_BODY)
        {
            t_frames = SpiderBody_Frames;
        }
        else if (getCreatureType() == (int)CREATURE_TYPES.CATERPILLAR)
        {
            t_frames = Caterpillar_Frames;
        }
        else if (getCreatureType() == (int)CREATURE_TYPES.BIRD)
        {
            t_frames = Bird_Frames;
        }
        else if (getCreatureType() == (int)CREATURE_TYPES.PENGUIN)
        {
            t_frames = Penguin_Frames;
        }
        if (getCreatureType() == (int)CREATURE_TYPES.UNKNOWN)
        {
            t_frames = Unknown_Frames;
        }


        if (t_frames != null) {
            //protect against crashes when frame varies (developer issue/bug I think!)
            if (currentImageForType < 0 || currentImageForType >= t_frames.Length) {
                currentImageForType = 0;
            }

            if (currentImageForType < t_frames.Length)
            {
                t_spriteRenderer.sprite = t_frames[currentImageForType];
            }
        }

        // The z coordinate is kept from the existing Transform, so depth is set elsewhere.
        if (mapXpPrevFrame != mapXpCurrent || mapYpPrevFrame != mapYpCurrent) {
            t_transform.position = new Vector3(mapXpCurrent, mapYpCurrent, t_transform.position.z);
            mapXpPrevFrame = mapXpCurrent;
            mapYpPrevFrame = mapYpCurrent;
        }

        if (xScalePrevFrame != xScaleCurrent || yScalePrevFrame != yScaleCurrent) {
            t_transform.localScale = new Vector3(xScaleCurrent, yScaleCurrent,1f);
            xScalePrevFrame = xScaleCurrent;
            yScalePrevFrame = yScaleCurrent;
        }

        if (rotationPrevFrame != rotationCurrent) {
            t_transform.localRotation = Quaternion.Euler(0f, 0f, rotationCurrent);
            rotationPrevFrame = rotationCurrent;
        }

        // The previous values are updated before the write, so a colour is pushed once per change.
        if (curColorR != prevColorR || curColorG != prevColorG || curColorB != prevColorB || curColorA != prevColorA) {
            prevColorR = curColorR;
            prevColorG = curColorG;
            prevColorB = curColorB;
            prevColorA = curColorA;

            Color t_color = t_spriteRenderer.color;
            t_color.r = curColorR;
            t_color.g = curColorG;
            t_color.b = curColorB;
            t_color.a = curColorA;

            t_spriteRenderer.color = t_color;      
        }

        

        // The sorting order is written on every call, unlike the cached values above.
        if(creatureType >= 0 && creatureType < SORT_ORDER.Length)t_spriteRenderer.sortingOrder = SORT_ORDER[creatureType];

    }


    void Update()
    {
        //figure out how far along in the cycle. Identical to BikeMoveMaster code... more globalization. 
        float t_cyclePercent = timeInCycleCurrent / cycleTimeTotal;
        // The cycle fraction is clamped to 0..1, so a time outside the cycle holds the end pose.
        if (t_cyclePercent < 0f) t_cyclePercent = 0f;
        if (t_cyclePercent > 1f) t_cyclePercent = 1f;


        //burrowing spider line (just to make things more interesting, and it's close to the required bike height)
        if (getCreatureType() == (int)CREATURE_TYPES.SPIDERS_LINE)
        {
            // The line's top stays 2.5 above the base while its bottom follows the spider body:
            // range max down to range min during the first 10% of the cycle, then back up.
            // Example: base y 3 gives top 5.5 and a bottom moving between 4.5 and 2.
            float t_maxSpiderlineHeight = (mapYpMaster + 2.5f);
            float t_minSpiderlineHeight = (mapYpMaster - 1f);
       

            //the first 10% of the cycle goes down, the remaining 90% comes back up.
                if (t_cyclePercent < 0.1f)
                {
                    // Maps the first tenth of the cycle to 0..1, so the drop is fast and the climb
                    // takes the other 90%.
                    float t_perc = (t_cyclePercent) * 10f;
                    t_perc = Accelerator.linearValueToCurve(t_perc, 0f, 1f, Accelerator.CURVE_ACCEL);
                    t_minSpiderlineHeight = (mapYpRangeMax + (mapYpRangeMin - mapYpRangeMax) * t_perc);
                }
                else
                {
                    float t_perc = (t_cyclePercent - 0.1f) * (1f / 0.9f);
                    t_perc = Accelerator.linearValueToCurve(t_perc, 0f, 1f, Accelerator.CURVE_ACCDEC);

                    t_minSpiderlineHeight = (mapYpRangeMin + (mapYpRangeMax - mapYpRangeMin) * t_perc);
                }

            // The sprite is centred halfway between bottom and top and stretched in y to span
            // them. Example: bottom 2, top 5.5 and a sprite 1 unit tall give y scale 3.5.
            mapYpCurrent = t_minSpiderlineHeight + (t_maxSpiderlineHeight-t_minSpiderlineHeight)*0.5f;

            float t_spiderlineSizeY = GetComponent<SpriteRenderer>().sprite.bounds.size.y;
            xScaleCurrent = 0.5f;
            yScaleCurrent = (t_maxSpiderlineHeight - t_minSpiderlineHeight) / t_spiderlineSizeY;
        }
        //main spider body
        else if (getCreatureType() == (int)CREATURE_TYPES.SPIDER_BODY)
        {
            // Uses the same curve as the spider line, so the body sits at the line's bottom end.
            // The down-eye images are the up-eye images plus 3 (DOWN_EYES_CTR).
            int t_imageIdx = (int)SPIDER_BODY_IMAGES.UP_EYES_CTR;
            if (t_cyclePercent < 0.1f)
            {
                t_imageIdx = (int)SPIDER_BODY_IMAGES.DOWN_EYES_CTR;
                float t_perc = (t_cyclePercent) * 10f;
                t_perc = Accelerator.linearValueToCurve(t_perc, 0f, 1f, Accelerator.CURVE_ACCEL);
                mapYpCurrent = (mapYpRangeMax + (mapYpRangeMin - mapYpRangeMax) * t_perc);


                //Sound coming out of the earth
                if (currentImageForType < (int)SPIDER_BODY_IMAGES.DOWN_EYES_CTR) {
                    // Adding 3 happens once, on the first frame of the drop phase. That is also
                    // the only point where the drop sound can play, if the body's y is inside the
                    // camera view and Frame allows moving-object sounds.
                    currentImageForType += (int)SPIDER_BODY_IMAGES.DOWN_EYES_CTR;
                    if(mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge()+CameraPlacement.Instance.getCameraYPos()) && 
                        mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))
                        if(Frame.Instance.shouldMovingObjectSoundsPlay())PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.SPIDER_DROP,1f);
                }

            }
            else
            {
                float t_perc = (t_cyclePercent - 0.1f) * (1f / 0.9f);
                t_perc = Accelerator.linearValueToCurve(t_perc, 0f, 1f, Accelerator.CURVE_ACCDEC);

                mapYpCurrent = (mapYpRangeMin + (mapYpRangeMax - mapYpRangeMin) * t_perc);

                // On the way up the image returns to its up-eye counterpart by subtracting 3 once.
                if (currentImageForType >= (int)SPIDER_BODY_IMAGES.DOWN_EYES_CTR) {
                    currentImageForType -= (int)SPIDER_BODY_IMAGES.DOWN_EYES_CTR;
                }

            }

            xScaleCurrent = 1f;
            yScaleCurrent = 1f;
            rotationCurrent = 0f;


            //spider goes random animations
            timeTillRandomAnimChange -= Time.deltaTime;
            // When the countdown expires it restarts at a random 0 to 3 s, and a new eye direction
            // is picked relative to the current up or down centre image.
            if (timeTillRandomAnimChange < 0)
            {
                timeTillRandomAnimChange = UnityEngine.Random.Range(0, maxTimeTillRandomAnimChange);
                // A value from 0.5 to below 1 keeps the centre image, one from 1 to below 2 adds 1
                // (left eyes), and a value of exactly 2 adds 2 (right eyes).
                float t_randomNum = UnityEngine.Random.Range(.5f, 2f);
                if (t_randomNum < 1f)
                {
                    //image chosen is already correct. 
                }
                else if (t_randomNum < 2f)
                {
                    t_imageIdx += (int)SPIDER_BODY_IMAGES.UP_EYES_LFT;
                }
                else
                {
                    t_imageIdx += (int)SPIDER_BODY_IMAGES.UP_EYES_RGT;
                }

                if (currentImageForType != t_imageIdx)
                {
                    currentImageForType = t_imageIdx;
                }
            }
        }
        else if (getCreatureType() == (int)CREATURE_TYPES.CATERPILLAR)
        {
            //Needs a 1s cycle of whatever to move in the right direction...
            float t_fractionOfSecond = timeInCycleCurrent - (float)Mathf.Floor(timeInCycleCurrent);
            // Doubling and wrapping the fractional part makes the crawl repeat every half second.
            // Example: time 2.7 gives 0.7, doubled 1.4, wrapped 0.4, which is the second quarter.
            t_fractionOfSecond *= 2f;
            if (t_fractionOfSecond > 1.0f)
            {
                t_fractionOfSecond -= 1.0f;
            }

            float t_tempScale = xScaleCurrent;
            SpriteRenderer t_spriteRenderer = GetComponent<SpriteRenderer>();
            // One step equals 15/160 of the sprite width times the current x scale, read before
            // the scale is reset to 1 below.
            float t_moveSpd = t_tempScale * t_spriteRenderer.sprite.bounds.size.x * 15f / 160f;//15 pixels over 160, which is what the PROPER sprites are...

            //first half: going left
            if (t_cyclePercent < 0.5f)
            {
                if (t_fractionOfSecond < (0.25f))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.LF_FLAT;
                    // Each quarter sets the image and takes one step only on the frame it is
                    // entered: the first quarter is detected by the fraction wrapping from above
                    // 0.25, the others by the previous fraction being below the quarter's start.
                    // The first half of the cycle moves toward negative x.
                    if (caterpillerPrevFractionOfSecond > 0.25f){
                        mapXpCurrent -= t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                   
                }
                else if (t_fractionOfSecond < (0.25f * 2))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.LF_MID;
                    if (caterpillerPrevFractionOfSecond < 0.25f)
                    {
                        mapXpCurrent -= t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }
                else if (t_fractionOfSecond < (0.25f * 3))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.LF_UP;
                    if (caterpillerPrevFractionOfSecond < 0.5f)
                    {
                        mapXpCurrent -= t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }
                else
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.LF_MID;
                    if (caterpillerPrevFractionOfSecond < 0.75f)
                    {
                        mapXpCurrent -= t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }


            }
            else {//second half: going right
                // The second half of the cycle uses the same quarters and steps toward positive x
                // with the right-facing images.
                if (t_fractionOfSecond < (0.25f))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.RT_FLAT;
                    if (caterpillerPrevFractionOfSecond > 0.25f) {
                        mapXpCurrent += t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;

                }
                else if (t_fractionOfSecond < (0.25f * 2))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.RT_MID;
                    if (caterpillerPrevFractionOfSecond < 0.25f)
                    {
                        mapXpCurrent += t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }
                else if (t_fractionOfSecond < (0.25f * 3))
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.RT_UP;
                    if (caterpillerPrevFractionOfSecond < 0.5f)
                    {
                        mapXpCurrent += t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }
                else
                {
                    currentImageForType = (int)CATERPILLAR_IMAGES.RT_MID;
                    if (caterpillerPrevFractionOfSecond < 0.75f)
                    {
                        mapXpCurrent += t_moveSpd;
                    }

                    caterpillerPrevFractionOfSecond = t_fractionOfSecond;
                }
            }

            //injects caterpillar sound effects
            if(prevCaterpillarFrame != -1 && prevCaterpillarFrame != currentImageForType) {
                // Sounds play only when the frame changes, not on the first Update: flat frames
                // play CATERPILLAR_1 and raised frames play CATERPILLAR_2, each gated by vertical
                // camera view and Frame.
                if(currentImageForType == (int)CATERPILLAR_IMAGES.LF_FLAT || currentImageForType == (int)CATERPILLAR_IMAGES.RT_FLAT)
                {
                    if ((mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge() + CameraPlacement.Instance.getCameraYPos())) && (mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))) {
                        if (Frame.Instance.shouldMovingObjectSoundsPlay()) PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CATERPILLAR_1,1f);
                    }
                }
                if (currentImageForType == (int)CATERPILLAR_IMAGES.LF_UP || currentImageForType == (int)CATERPILLAR_IMAGES.RT_UP)
                {
                    if ((mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge() + CameraPlacement.Instance.getCameraYPos())) && (mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))) {
                        if (Frame.Instance.shouldMovingObjectSoundsPlay()) PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CATERPILLAR_2,1f);
                    }
                }
            }
            prevCaterpillarFrame = currentImageForType;


            xScaleCurrent = 1f;
            yScaleCurrent = 1f;
            rotationCurrent = 0f;
        }
        else if (getCreatureType() == (int)CREATURE_TYPES.BIRD)
        {
            // The while loop catches up on several frames after a long delta, and each wrap back
            // to FRAME_1 can play one flap sound, once per six-frame flap.
            birdFlapTimeCur += Time.deltaTime;
            while (birdFlapTimeCur > BIRD_FLAP_TIME_PER_FRAME) {
                birdFlapTimeCur -= BIRD_FLAP_TIME_PER_FRAME;
                currentImageForType++;
                if (currentImageForType > (int) BIRD_IMAGES.FRAME_6) {

                    currentImageForType = (int)BIRD_IMAGES.FRAME_1;

                    //tweet <- we don't want to do this for Every bird flap. So I'm doing it per cycle
                    if ((mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge() + CameraPlacement.Instance.getCameraYPos())) && (mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))) {
                        if (Frame.Instance.shouldMovingObjectSoundsPlay()) PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BIRD_FLAPS,1f);
                    }
                    

                }
            }

            //move it back and forth around a centre that's saved.
            float t_sineValue = 0f;
            

            // A triangle wave: 0 to -1 over the first quarter, back to 0 by half, up to +1 at
            // three quarters, and back to 0 at the end. The sprite is mirrored in the quarters
            // where x is decreasing.
            if (t_cyclePercent < 0.25f)
            {
                t_sineValue = -t_cyclePercent*4f;
                flipXScale = true;
            }
            else if (t_cyclePercent < 0.5f)
            {
                t_sineValue = (0.25f - (t_cyclePercent - 0.25f)) * -4f;
                flipXScale = false;
            }
            else if (t_cyclePercent < 0.75)
            {
                t_sineValue = ((t_cyclePercent - 0.5f)) * 4f;
                flipXScale = false;
            }
            else {
                t_sineValue = (t_cyclePercent - 0.75f);
                t_sineValue = (0.25f-t_sineValue) * 4f;
                flipXScale = true;
            }
            // The amplitude is half the cycle length in world units; for example, a 4 s cycle
            // swings 2 units either side of birdCentreXP.
            t_sineValue *= cycleTimeTotal * 0.5f;
            mapXpCurrent = birdCentreXP + t_sineValue;


            xScaleCurrent = 1f;
            yScaleCurrent = 1f;
            rotationCurrent = 0f;

            if (flipXScale)
            {
                xScaleCurrent *= -1f;
            }

            //birdflip sound
            if ((prevBirdFlip != flipXScale) && (mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge() + CameraPlacement.Instance.getCameraYPos())) && (mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))) {
                if (Frame.Instance.shouldMovingObjectSoundsPlay()) PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BIRD_TURN,1f);
            }
            // The turn sound above plays whenever the mirroring changes while the bird is within
            // the camera's vertical view.
            prevBirdFlip = flipXScale;

        }
        else if (getCreatureType() == (int)CREATURE_TYPES.PENGUIN)
        {
            float t_xOffsetFromCentre = 0f;
            // For the first 10% of the cycle the penguin is moved 1000 units off its centre, out
            // of view. From 0.1 to 0.55 the offset goes from 0 to -1, and from 0.55 to 1 it
            // returns to 0 with the right-facing image.
            if (t_cyclePercent < (0.1f))
            {
                t_xOffsetFromCentre = 1000f;//bleeeh. If I were being proper, introduce a variable called isDrawn, and call it quits upon that...
                currentImageForType = (int)PENGUIN_IMAGES.LEFT_FULL;
                curPenguinStage = 0;
            }
            else if (t_cyclePercent < (.11f))
            {
                // Stages 1 and 2 split off the start of the outward walk, and stages 5 and 6 the
                // end of the return, so a stage change marks these moments for the sound check
                // below.
                float t_factor = (t_cyclePercent - 0.1f) / 0.45f;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.LEFT_FULL;

                curPenguinStage = 1;
            }
            else if (t_cyclePercent < (.12f))
            {
                float t_factor = (t_cyclePercent - 0.1f) / 0.45f;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.LEFT_FULL;
                curPenguinStage = 2;
            }
            else if (t_cyclePercent < (.55f))
            {
                float t_factor = (t_cyclePercent - 0.1f) / 0.45f;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.LEFT_FULL;
                curPenguinStage = 3;
            }
            else if (t_cyclePercent < (.98f))
            {
                float t_factor = (t_cyclePercent - 0.55f) / 0.45f;
                t_factor = 1f - t_factor;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.RIGHT_FULL;
                curPenguinStage = 4;
            }
            else if (t_cyclePercent < (.99f))
            {
                float t_factor = (t_cyclePercent - 0.55f) / 0.45f;
                t_factor = 1f - t_factor;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.RIGHT_FULL;
                curPenguinStage = 5;
            }
            else
            {
                float t_factor = (t_cyclePercent - 0.55f) / 0.45f;
                t_factor = 1f - t_factor;
                t_xOffsetFromCentre = -1f * t_factor;
                currentImageForType = (int)PENGUIN_IMAGES.RIGHT_FULL;
                curPenguinStage = 6;
            }


            //sounds
            if (prevPenguinStage != -1 && prevPenguinStage != curPenguinStage && (mapYpCurrent >= (CameraPlacement.Instance.getViewBottomEdge() + CameraPlacement.Instance.getCameraYPos())) && (mapYpCurrent <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos()))){
                // The penguin sound plays on entering stage 2 (shortly after appearing) or stage 4
                // (turning back at 0.55), only after a first frame and only within the camera's
                // vertical view.
                if (curPenguinStage == 2 || curPenguinStage == 4) {
                    if (Frame.Instance.shouldMovingObjectSoundsPlay()) PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.PENGUIN,1f);
                }
            }
            prevPenguinStage = curPenguinStage;

            // The 1000 sentinel skips easing and scaling. Otherwise
            // Accelerator.AccelDecelLinearValue reshapes the -1..0 offset and the result is
            // multiplied by cycleTimeTotal, so a longer cycle walks further.
            if (t_xOffsetFromCentre != 1000)
            {
                t_xOffsetFromCentre = Accelerator.AccelDecelLinearValue(t_xOffsetFromCentre, -1f, 0f);
                t_xOffsetFromCentre *= cycleTimeTotal;
            }
            // The penguin reuses birdCentreXP as its horizontal centre.
            mapXpCurrent = birdCentreXP + t_xOffsetFromCentre;


            xScaleCurrent = 1f;
            yScaleCurrent = 1f;
            rotationCurrent = 0f;

            // flipXScale is set only in the bird branch and reset to false by enableCreature, so a
            // penguin's facing comes from the LEFT_FULL and RIGHT_FULL images.
            if (flipXScale)
            {
                xScaleCurrent *= -1f;
            }
        }
        getCreatureType();

        // Rendering runs last, so every value chosen this frame reaches the Transform and
        // SpriteRenderer in the same frame.
        SetRenderDetails();
    }

    /**
     * All we need to do is check if it's one of the colliders for the bike dude, and then care...
     * */
    public void OnTriggerEnter2D(Collider2D collision)
    {
        //this could be done nicer, but that's more complicated, because the physics object
        //could be an obstacle or a bridge. So, we just do it manually here. 
        if (collision != null && collision.sharedMaterial != null)
        {
            // A collider counts as the bike's when its physics material has friction of exactly 1
            // and bounciness of exactly 0; any other collider, or one with no material, is
            // ignored.
            if (collision.sharedMaterial.friction == 1f && collision.sharedMaterial.bounciness == 0f)
            {
                BikeMaster.Instance.notifyShouldBeExploding();
            }
        }
    }
}
