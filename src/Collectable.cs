/*
 * Runs one pooled pickup object. ActivateItem loads it with a map position, an item type and a map
 * index, then sizes, scales and spins it from the static per-type tables indexed by that type.
 * Update turns it, cycles gem sprites, adds sparkles and keeps trophy pickups moved away until a
 * gem is collected. OnTriggerEnter2D acts only on the first contact after activation. It plays
 * sounds, adds sparkles and score popups and applies the type's effect through shared singleton
 * controllers, then sets the flag that CollectableController's LateUpdate polls to mark the map
 * item collected, disable the object and apply the type to the bike.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

    /// <summary>
    /// Passed as the same duration argument to every FlyingScoreController.addScore call in
    /// OnTriggerEnter2D.
    /// </summary>
    public static float SCORE_TIME_TOTAL = 3;

    // To get array size for other uses
    public static int MAX_COLLECTABLE_ITEMTYPE = (int)ITEM_TYPE.BRONZE_TROPHY; // Items start at 0, last usable item is ITEM_TYPE.BRONZE_TROPHY
    /// <summary>
    /// Members take consecutive int values from 0: frames 0-3, springs 4-7, shocks 8-11, wheels
    /// 12-15, bomb 16, stop 17, gems 18-25, fruits 26-35, battery 36, clock 37, gold 38, silver 39,
    /// bronze 40 and undetermined 41. The static tables below are indexed by these values, and the
    /// range checks in Update and OnTriggerEnter2D compare against first and last members, so
    /// inserting or reordering a member shifts every lookup and range.
    /// </summary>
    public enum ITEM_TYPE : int {
        // 4 Frame Collects
        COLLECT_BIKE_FRAME_0,
        COLLECT_BIKE_FRAME_1,
        COLLECT_BIKE_FRAME_2,
        COLLECT_BIKE_FRAME_3,

        // 4 Spring Collects
        COLLECT_BIKE_SPRING_0,
        COLLECT_BIKE_SPRING_1,
        COLLECT_BIKE_SPRING_2,
        COLLECT_BIKE_SPRING_3,

        // 4 Shock Collects
        COLLECT_BIKE_SHOCK_0,
        COLLECT_BIKE_SHOCK_1,
        COLLECT_BIKE_SHOCK_2,
        COLLECT_BIKE_SHOCK_3,

        // 4 Wheel Collects
        COLLECT_BIKE_WHEEL_0,
        COLLECT_BIKE_WHEEL_1,
        COLLECT_BIKE_WHEEL_2,
        COLLECT_BIKE_WHEEL_3,

        // Miscellaneous
        COLLECT_BOMB,
        COLLECT_STOP,
        COLLECT_GEM_01,
        COLLECT_GEM_02,
        COLLECT_GEM_03,
        COLLECT_GEM_04,
        COLLECT_GEM_05,
        COLLECT_GEM_06,
        COLLECT_GEM_07,
        COLLECT_GEM_08,

        // 10 Fruits !!!
        COLLECT_APPLE,
        COLLECT_CHERRY,
        COLLECT_STRAWBERRY,
        COLLECT_BANANA,
        COLLECT_ORANGE,
        COLLECT_LEMON,
        COLLECT_GRAPES,
        COLLECT_PEAR,
        COLLECT_RASPBERRY,
        COLLECT_PINEAPPLE,

        COLLECT_BATTERY,
        COLLECT_CLOCK,

        // Trophies
        GOLD_TROPHY,
        SILVER_TROPHY,
        BRONZE_TROPHY,

        // Undetermined
        UNDETERMINED_TROPHY
    };


    // Sizes specifics
    public static float[] COLLIDER_RADIUS = new float[]
    {
                        0.83f,
                        0.83f,
                        0.83f,
                        0.83f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.61f,
                        0.9f,
                        0.75f,
                        0.7f
    };

    //  0.1875 1/8
    //  0.375  1/4
    //  0.75   1/2
    //  1.5    1
    //  3.0    2
    //  6.0    4

    public static float[] COLLECTABLE_SCALE = new float[]
    {
                0.8f,
                0.85f,
                0.9f,
                1.0f,
                0.7f,
                0.8f,
                0.9f,
                1.0f,
                0.7f,
                0.8f,
                0.9f,
                1.0f,
                0.8f,
                0.7f,
                0.9f,
                1.0f,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                1.5f,
                1.5f,
                1,
                0.5f,
                0.5f
    };

    // Vertical / Sinusoidal Effect Specifics
    public static float[] ROTATION_DEGREES_PER_SECOND = new float[]
    {
        70,
        80,
        90,
        100,
        105,
        115,
        125,
        135,
        110,
        120,
        130,
        140,
        30,
        40,
        50,
        60,
        0000,
        0000,
        145,
        145,
        145,
        145,
        145,
        145,
        145,
        145,
        100,
        110,
        120,
        130,
        140,
        150,
        160,
        170,
        180,
        190,
        270,
        0,
        180,
        180,
        180
    };

    // Score specifics
    // 0 for non-scored items, gem score added upon collection
    public static int[] COLLECTABLE_SCORE = new int[]
    {
        0,//COLLECT_BIKE_FRAME_0,
        1,//COLLECT_BIKE_FRAME_1,
        3,//COLLECT_BIKE_FRAME_2,
        5,//COLLECT_BIKE_FRAME_3,
        0,//COLLECT_BIKE_SPRING_0,
        1,//COLLECT_BIKE_SPRING_1,
        2,//COLLECT_BIKE_SPRING_2,
        3,//COLLECT_BIKE_SPRING_3,
        0,//COLLECT_BIKE_SHOCK_0,
        1,//COLLECT_BIKE_SHOCK_1,
        2,//COLLECT_BIKE_SHOCK_2,
        3,//COLLECT_BIKE_SHOCK_3,
        0,//COLLECT_BIKE_WHEEL_0,
        3,//COLLECT_BIKE_WHEEL_1,
        5,//COLLECT_BIKE_WHEEL_2,
        7,//COLLECT_BIKE_WHEEL_3,
        0,//COLLECT_BOMB,
        2,//COLLECT_STOP,
        10,//COLLECT_GEM_01,
        10,//COLLECT_GEM_02,
        10,//COLLECT_GEM_03,
        10,//COLLECT_GEM_04,
        10,//COLLECT_GEM_05,
        10,//COLLECT_GEM_06,
        10,//COLLECT_GEM_07,
        10,
        0,//COLLECT_APPLE,
        5,//COLLECT_CHERRY,
        1,//COLLECT_STRAWBERRY,
        2,//COLLECT_BANANA,
        0,//COLLECT_ORANGE,
        1,//COLLECT_LEMON,
        2,//COLLECT_GRAPES,
        0,//COLLECT_PEAR,
        3,//COLLECT_RASPBERRY,
        2,//COLLECT_PINEAPPLE
        6,
        7,
        15,//GOLD_TROPHY,
        14,//SILVER_TROPHY,
        13//BRONZE_TROPHY
    };


    /// <summary>
    /// Holds one sprite per item type, indexed by the type value in setCollectableImage. A type at
    /// or beyond its length leaves sprite, scale and stored type unchanged.
    /// </summary>
    public Sprite[] CollectableAvailableFrames;


    // Private cache vars
    private float itemMapX;
    /// <summary>
    /// Map coordinates are cached at activation. itemMapY is what getYP returns, so
    /// CollectableController culls by the unshifted map row rather than the displayed position,
    /// which may carry sine or horizontal offsets.
    /// </summary>
    private float itemMapY;
    /// <summary>
    /// ActivateItem sets the current type, and setCollectableImage and Update can overwrite it
    /// later through random gem cycling or trophy grading. OnTriggerEnter2D and getCollectableType
    /// therefore see the type shown at that moment.
    /// </summary>
    private int itemType;
    /// <summary>
    /// Index of the map entry this pooled object stands for. CollectableController matches on it so
    /// the same map item is not activated twice, and uses it to mark the item collected.
    /// </summary>
    private int itemIndexInMapData;

    // Animation specifics
    private float rotatePerSec;
    /// <summary>
    /// Current spin angle in degrees, kept within 0..360 by Update and reset to 0 by ActivateItem.
    /// rotatePerSec is signed degrees per second.
    /// </summary>
    private float currentRotation;
    

    // Status vars
    private bool collisionTriggered;


    /// <summary>
    /// Countdown timers in seconds. The gem sprite swap fires each time timeTillGemAnim reaches 0
    /// and resets to timeBetweenGemAnim; the sparkle timer works the same way with a random jitter.
    /// ActivateItem sets both intervals.
    /// </summary>
    private float timeBetweenGemAnim;
    private float timeTillGemAnim;
    private float timeBetweenGemSparkle;
    private float timeTillGemSparkle;

        // Use this for initialization
    void Start () {
        // Cleared again in ActivateItem, because a pooled object is reused without Start running a
        // second time.
        collisionTriggered = false;
    }


    /// <summary>
    /// An inactive GameObject gets no Update or trigger callbacks, so a disabled pool item neither
    /// animates nor can be collected until ActivateItem reactivates it.
    /// </summary>
    public void DisableItem() {
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Reinitialises a pooled object for one map item. CollectableController calls it on a free
    /// pool slot with the map X, Y, type and index, then marks that slot live.
    /// </summary>
    public void ActivateItem(float pMapX, float pMapY, int pItemType, int pIndexInMap)
    {
        // Clamps the type into 0..MAX_COLLECTABLE_ITEMTYPE (40) so the table lookups below stay in
        // range. For example, -3 becomes 0 and 41 (UNDETERMINED_TROPHY) becomes 40
        // (BRONZE_TROPHY).
        if (pItemType < 0)
        {
            pItemType = 0;
        }
        if (pItemType > MAX_COLLECTABLE_ITEMTYPE)
        {
            pItemType = MAX_COLLECTABLE_ITEMTYPE;
        }


        itemMapX = pMapX;
        itemMapY = pMapY;
        // itemType must be stored before SetNewPosition, which reads it to decide whether to move
        // a trophy away.
        itemType = pItemType;
        itemIndexInMapData = pIndexInMap;

        // Clears a flag that an earlier use of this pooled object may have left set, so the new
        // item can be collected and CollectableController does not treat it as already hit.
        collisionTriggered = false;

        SetNewPosition(itemMapX, itemMapY);

        // Sets sprite and scale, and also reassigns itemType, but only when the type is within the
        // sprite array.
        setCollectableImage(pItemType);

        // Collider radius
        this.GetComponent<CircleCollider2D>().radius = COLLIDER_RADIUS[pItemType];
        // Rotation
        rotatePerSec = ROTATION_DEGREES_PER_SECOND[pItemType];
        // The table speed gets a random sign, so items of one type turn either way; 145 becomes
        // -145 about half the time. A table value of 0 leaves the item still.
        if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
        {
            rotatePerSec = -rotatePerSec;
        }
        currentRotation = 0.0f;

        // Gem animation
        timeBetweenGemAnim = 0.1f;
        // Both countdowns start at a full interval, so the first gem swap comes 0.1 s and the
        // first sparkle 0.15 s after activation.
        timeTillGemAnim = timeBetweenGemAnim;
        timeBetweenGemSparkle = 0.15f;
        timeTillGemSparkle = timeBetweenGemSparkle;


        // Activated after all state is set, so callbacks start only once the item is fully
        // configured.
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the map Y given at activation, not the transform position.
    /// </summary>
    public float getYP() {
        return itemMapY;
    }

    public int getIndexInMap()
    {
        return itemIndexInMapData;
    }

    /// <summary>
    /// Reflects any later change from gem cycling or trophy grading; CollectableController passes
    /// this value to BikeMaster.applyCollectableToBike.
    /// </summary>
    public int getCollectableType()
    {
        return itemType;
    }

    /// <summary>
    /// Places the object at the given coordinates while keeping its current z.
    /// CollectableController's LateUpdate calls it each frame with the map position plus offsets,
    /// and Update calls it for trophies while no gem is collected.
    /// </summary>
    public void SetNewPosition(float x, float y)
    {
        Transform trans = GetComponent<Transform>();

        // Special check for moving target in 2,3, and 4 gem levels
        // orgignally they just icnremented with the TotalGemsCollected static
        // during runtime, but za warudo prevents this for obvious reasons.
        //   So, we have to set the level up (setLevelNumber() in CollectableController)
        // as well as increment each gem while playing
        // so, that said, we have to teleport these collectables, accordingly
        if (itemType == (int)ITEM_TYPE.GOLD_TROPHY || itemType == (int)ITEM_TYPE.SILVER_TROPHY || itemType == (int)ITEM_TYPE.BRONZE_TROPHY)
        {
            // OK, teleport out of view to start with
            if (GameControl.Instance.getTotalGemsCollected() == 0 && x > -100)
            {
                // Shifts a trophy 500 units left while the gem count is 0. The x > -100 test stops
                // a repeat shift when Update passes the already shifted position back in: x = 3
                // becomes -497, and a later call with -497 leaves it there. Whenever
                // CollectableController repositions the item from its map x, the shift is applied
                // again.
                x = x - 500;
            }
        }

        trans.position = new Vector3(x, y, trans.position.z);
    }

    // Update is called once per frame
    void Update () {

        Transform trans = GetComponent<Transform>();

        // Rotation
        currentRotation = currentRotation + (rotatePerSec * Time.deltaTime);
        // Keeps the angle within 0..360 when spinning either way. For example, 350 plus a 20
        // degree step gives 370, which wraps to 10, and -5 wraps to 355.
        if (currentRotation > 360)
        {
            currentRotation = currentRotation - 360;
        }
        if (currentRotation < 0)
        {
            currentRotation = currentRotation + 360;
        }
        // Rotates only about z, so the sprite turns within the 2D plane.
        trans.localRotation = Quaternion.Euler(0, 0, currentRotation);


        // Gem images "live"
        bool isGemCollectable = false;
        // Both flags are tested anew each frame from itemType. Gem cycling keeps itemType within
        // GEM_01..GEM_08 and trophy grading keeps it within the trophy members, so each flag holds
        // for the item's lifetime.
        if (itemType >= (int)ITEM_TYPE.COLLECT_GEM_01 && itemType <= (int)ITEM_TYPE.COLLECT_GEM_08)
        {
            isGemCollectable = true;
        }
        bool isTarCollectable = false;
        if (itemType == (int)ITEM_TYPE.GOLD_TROPHY || itemType == (int)ITEM_TYPE.SILVER_TROPHY || itemType == (int)ITEM_TYPE.BRONZE_TROPHY)
        {
            isTarCollectable = true;
        }

        // "Rainbow gems"
        if (isGemCollectable)
        {
            timeTillGemAnim = timeTillGemAnim - Time.deltaTime;
            if (timeTillGemAnim <= 0)
            {
                timeTillGemAnim = timeBetweenGemAnim;
                // Random.Range(18, 25.99) floored gives 18..25, each gem about equally likely. The
                // +0.99 lets GEM_08 be reached, because anything from 25.0 to 25.99 floors to 25.
                // Every gem scores 10 in COLLECTABLE_SCORE, so the random type does not change the
                // base score.
                float ranVal = UnityEngine.Random.Range((float)ITEM_TYPE.COLLECT_GEM_01, (float)ITEM_TYPE.COLLECT_GEM_08 + 0.99f);
                // itemType must stay unambiguous, so we loop
                // the type after having picked a match...
                itemType = (int)UnityEngine.Mathf.Floor(ranVal);
                setCollectableImage(itemType);
            }
        }

        // Sparkles for gems and trophies
        if(isGemCollectable || isTarCollectable)
        {
            timeTillGemSparkle = timeTillGemSparkle - Time.deltaTime;
            if (timeTillGemSparkle <= 0)
            {
                // The next sparkle comes after 0.15 s plus a random ±25 % (±0.0375 s), so between
                // 0.1125 and 0.1875 s.
                timeTillGemSparkle = timeBetweenGemSparkle;
                float ranVal = timeBetweenGemSparkle * 0.25f;
                timeTillGemSparkle = timeTillGemSparkle + UnityEngine.Random.Range(-(ranVal), ranVal);
                // Sparkles use the transform position, which for a trophy still moved away is the
                // shifted one.
                SparkleController.Instance.addSparkleForPreCollectedGem(trans.position.x, trans.position.y);
            }
        }

        // special handling of moving target for gem collectibles
        if (isTarCollectable)
        {
            // Keeps a trophy shifted away for as long as no gem is collected; SetNewPosition
            // decides whether the shift still has to be applied.
            if (GameControl.Instance.getTotalGemsCollected() == 0)
            {
                // the way we teleport off-screen:
                // when we reach total gems 0, we move the item out of the way
                SetNewPosition(trans.position.x, trans.position.y);
            }
            else
            {
                // Set the trophy type from the gem count so the itemType
                // value reads correctly from the array image list.
                if (GameControl.Instance.getTotalGemsCollected() == 1)
                {
                    itemType = (int)ITEM_TYPE.BRONZE_TROPHY;
                }
                if (GameControl.Instance.getTotalGemsCollected() == 2)
                {
                    itemType = (int)ITEM_TYPE.SILVER_TROPHY;
                }
                if (GameControl.Instance.getTotalGemsCollected() == 3)
                {
                    itemType = (int)ITEM_TYPE.GOLD_TROPHY;
                }
                setCollectableImage(itemType); // the span until change happens is 1 frame,
                                               // but it's not visible on screen since
                                               // the target is off screen until then
                                               // when the gem count is incremented
                                               // and we switch the image... simple as that.
            }
        }
    }

    public void setCollectableImage(int pCollectableType)
    {
        // Guards the sprite lookup, so an out-of-range type changes nothing, not even itemType.
        if (pCollectableType >= 0 && pCollectableType < CollectableAvailableFrames.Length)
        {
            this.GetComponent<SpriteRenderer>().sprite = CollectableAvailableFrames[pCollectableType];
            itemType = pCollectableType; // Explicitly call set image internally to set type ... just in case outside code changes it directly <- better handle when to change type and when not
            Transform trans = GetComponent<Transform>();
            // Scale comes from the table by type and is the same in x and y; for example,
            // COLLECT_BIKE_FRAME_0 (0) gets 0.8.
            float newScale = COLLECTABLE_SCALE[itemType];
            trans.localScale = new Vector3(newScale, newScale, 1.0f);
        }
    }


    /// <summary>
    /// Unity calls this when another 2D collider enters this trigger. All handling is skipped after
    /// the first hit until ActivateItem clears the flag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!collisionTriggered)
        {
            Transform itemTransform = GetComponent<Transform>();
            float pointX = itemTransform.position.x;
            float pointY = itemTransform.position.y;

            Debug.Log("A trigger was hit");

            // Set before any effect, so a later contact cannot repeat score, sound or effects.
            // CollectableController polls it through isTriggerSet.
            collisionTriggered = true;
            // Shows the base score from the table as a popup at the item's position. The type
            // branches below test disjoint ranges, so at most one runs, and trophies match none of
            // them and get only this score.
            int points = COLLECTABLE_SCORE[itemType];
            FlyingScoreController.Instance.addScore(points, pointX, pointY, SCORE_TIME_TOTAL, 0.5f);

            // Frames 0-3 are compared against GetCurrentFrameType, as springs and shocks use
            // their own getters. The downgrade sound plays when the bike's current value is higher
            // than the picked level, otherwise the upgrade sound.
            if (itemType >= (int)ITEM_TYPE.COLLECT_BIKE_FRAME_0 && itemType <= (int)ITEM_TYPE.COLLECT_BIKE_FRAME_3)
            {
                // COLLECT_BIKE_FRAME_0 is 0, so the type serves directly as the frame level. For
                // example, with the bike on frame 2, picking FRAME_1 (1) gives 2 > 1, while
                // picking FRAME_2 gives no match and keeps the upgrade sound.
                int pickedItemType = itemType;
                int curBikeVal = BikeMaster.Instance.GetCurrentFrameType();
                int sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.UPGRADE_COLLECT;
                if (curBikeVal > pickedItemType)
                {
                    sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.DOWNGRADE_COLLECT;
                }
                PersistentLocalScript.Instance.PlayOneShotSound(sndIdx, 1);
                SparkleController.Instance.addSparklesForFrameCollected(itemType, pointX, pointY);
            }

            if (itemType >= (int)ITEM_TYPE.COLLECT_BIKE_SHOCK_0 && itemType <= (int)ITEM_TYPE.COLLECT_BIKE_SHOCK_3)
            {
                // Subtracting SHOCK_0 gives a level from 0 to 3; for example, SHOCK_2 (10) - 8 =
                // 2. That level is compared with the bike's shock level and passed to the
                // sparkles.
                int pickedItemType = itemType - (int)ITEM_TYPE.COLLECT_BIKE_SHOCK_0;
                int curBikeVal = BikeMaster.Instance.GetCurrentShockType();
                int sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.UPGRADE_COLLECT;
                if (curBikeVal > pickedItemType)
                {
                    sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.DOWNGRADE_COLLECT;
                }
                PersistentLocalScript.Instance.PlayOneShotSound(sndIdx, 1);
                int colVal = itemType - (int)ITEM_TYPE.COLLECT_BIKE_SHOCK_0;
                SparkleController.Instance.addSparklesForComponentCollected(colVal, pointX, pointY);
            }

            if (itemType >= (int)ITEM_TYPE.COLLECT_BIKE_SPRING_0 && itemType <= (int)ITEM_TYPE.COLLECT_BIKE_SPRING_3)
            {
                // Same as for shocks; for example, SPRING_3 (7) - 4 = 3.
                int pickedItemType = itemType - (int)ITEM_TYPE.COLLECT_BIKE_SPRING_0;
                int curBikeVal = BikeMaster.Instance.GetCurrentSpringType();
                int sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.UPGRADE_COLLECT;
                if (curBikeVal > pickedItemType)
                {
                    sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.DOWNGRADE_COLLECT;
                }
                PersistentLocalScript.Instance.PlayOneShotSound(sndIdx, 1);
                int colVal = itemType - (int)ITEM_TYPE.COLLECT_BIKE_SPRING_0;
                SparkleController.Instance.addSparklesForComponentCollected(colVal, pointX, pointY);
            }

            if (itemType >= (int)ITEM_TYPE.COLLECT_BIKE_WHEEL_0 && itemType <= (int)ITEM_TYPE.COLLECT_BIKE_WHEEL_3)
            {
                int pickedItemType = itemType - (int)ITEM_TYPE.COLLECT_BIKE_WHEEL_0;               
                // Levels 0 and 1 are swapped before the comparison and the sparkle choice, so
                // WHEEL_0 counts as level 1 and WHEEL_1 as level 0. WHEEL_2 and WHEEL_3 keep 2 and
                // 3.
                if(pickedItemType == 0)
                {
                    pickedItemType = 1;
                } else if(pickedItemType == 1)
                {
                    pickedItemType = 0;
                }
                int curBikeVal = BikeMaster.Instance.GetCurrentWheelType();
                int sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.UPGRADE_COLLECT;
                if (curBikeVal > pickedItemType)
                {
                    sndIdx = (int)PersistentLocalScript.SOUND_FX_ONESHOT.DOWNGRADE_COLLECT;
                }
                PersistentLocalScript.Instance.PlayOneShotSound(sndIdx, 1);
                SparkleController.Instance.addSparklesForComponentCollected(pickedItemType, pointX, pointY);
            }

            if (itemType == (int)ITEM_TYPE.COLLECT_BOMB)
            {
                // The bomb only notifies BikeMaster and adds sparkles. It plays no sound here, and
                // its table score is 0.
                BikeMaster.Instance.notifyShouldBeExploding();
                SparkleController.Instance.addSparklesForFruitCollected(1, (int)SparkleScript.SPARKLE_FRAMES.BOMB, pointX, pointY);
            }
            if (itemType == (int)ITEM_TYPE.COLLECT_STOP)
            {
                PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.STOP_COLLECT, 1);
                // Halts the frame and both wheels through their singletons.
                Frame.Instance.stopMoving();
                WheelFront.Instance.stopMoving();
                WheelRear.Instance.stopMoving();
                SparkleController.Instance.addSparklesForFruitCollected(2, (int)SparkleScript.SPARKLE_FRAMES.STOP_SIGN, pointX, pointY);
            }

            // Gems
            if (itemType >= (int)ITEM_TYPE.COLLECT_GEM_01 && itemType <= (int)ITEM_TYPE.COLLECT_GEM_08)
            {
                // The gem sound is GEM_COLLECT_1 plus the gems collected so far, clamped to
                // GEM_COLLECT_1..GEM_COLLECT_3, so the third gem and every one after it use the last.
                int gemCount = GameControl.Instance.getTotalGemsCollected();
                if (gemCount < 0)
                {
                    gemCount = 0;
                }
                if (gemCount > 2)
                {
                    gemCount = 2;
                }
                int gemVal = (int)PersistentLocalScript.SOUND_FX_ONESHOT.GEM_COLLECT_1 + gemCount;
                PersistentLocalScript.Instance.PlayOneShotSound(gemVal, 1);
                SparkleController.Instance.addSparklesForFruitCollected(5, -1, pointX, pointY);
                // A second popup with a fixed first argument of 17 follows the base score of 10.
                // Fruits and the clock do the same with 16, 17 or 18.
                FlyingScoreController.Instance.addScore(17, pointX, pointY, SCORE_TIME_TOTAL, 0.5f);
                BikeMaster.Instance.addTimeToFuse(5);
                // Runs after the sound was chosen from the old count, so the first gem plays
                // GEM_COLLECT_1. Trophy grading in Update reads the new count from the next frame
                // on.
                GameControl.Instance.gemCollected();
            }

            // Fruits
            if (itemType >= (int)ITEM_TYPE.COLLECT_APPLE && itemType <= (int)ITEM_TYPE.COLLECT_PINEAPPLE)
            {
                float timeToAdd = 1.0f;
                int fruitIndex = 0;
                // Cherry has its own sound, and every other fruit picks a random one.
                if (itemType != (int)ITEM_TYPE.COLLECT_CHERRY)
                {


                    // Fruit SFX
                    int gemVal = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range((float)0, (float)4.99));
                    // FloorToInt(Random.Range(0, 4.99)) yields 0..4. Mapping 3 to 0 then leaves
                    // offsets 0, 1, 2 and 4 from FRUIT_COLLECT_1, with 0 about twice as likely as
                    // the others.
                    if(gemVal < 0)
                    {
                        gemVal = 0;
                    }
                    if(gemVal > 4)
                    {
                        gemVal = 4;
                    }
                    if(gemVal == 3)
                    {
                        gemVal = 0; // Skip cherry, highps!
                    }
                    int otherVal = (int)PersistentLocalScript.SOUND_FX_ONESHOT.FRUIT_COLLECT_1 + gemVal;
                    // The pitch is chosen at random between 0.8 and 1.2 on each pickup.
                    float newPitch = UnityEngine.Random.Range(0.8f, 1.2f);
                    PersistentLocalScript.Instance.PlayOneShotSound(otherVal, newPitch);
                } else
                {
                    float newPitch = UnityEngine.Random.Range(0.8f, 1.2f);
                    PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CHERRY_COLLECT, newPitch);
                }
                // The cherry popup uses 17 and other fruits use 16.
                FlyingScoreController.Instance.addScore(itemType == (int)ITEM_TYPE.COLLECT_CHERRY ? 17 : 16, pointX, pointY, SCORE_TIME_TOTAL, 0.5f);
                // Every fruit from APPLE to PINEAPPLE has a branch, so the initial timeToAdd of 1
                // and fruitIndex of 0 are always replaced. Cherry adds 5 to the fuse and all other
                // fruits add 2. fruitIndex picks the sparkle image, where -1 (cherry, pear) means
                // none.
                if (itemType == (int)ITEM_TYPE.COLLECT_APPLE)
                {
                    fruitIndex = 0;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_CHERRY)
                {
                    fruitIndex = -1; // -1 = no images on screen, just plain
                                     // for sane sparkle without images
                    timeToAdd = 5;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_STRAWBERRY)
                {
                    fruitIndex = 1;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_BANANA)
                {
                    fruitIndex = 3;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_ORANGE)
                {
                    fruitIndex = 2;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_LEMON)
                {
                    fruitIndex = 3;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_GRAPES)
                {
                    fruitIndex = 5;
                    timeToAdd = 2;
                } else if(itemType == (int)ITEM_TYPE.COLLECT_PEAR)
                {
                    fruitIndex = -1;
                    timeToAdd = 2;
                } else if(itemType == (int)ITEM_TYPE.COLLECT_RASPBERRY)
                {
                    fruitIndex = 1;
                    timeToAdd = 2;
                } else if (itemType == (int)ITEM_TYPE.COLLECT_PINEAPPLE)
                {
                    fruitIndex = 2;
                    timeToAdd = 2;
                }
                SparkleController.Instance.addSparklesForFruitCollected(3, fruitIndex , pointX, pointY);
                BikeMaster.Instance.addTimeToFuse(timeToAdd);
            }


            if (itemType == (int)ITEM_TYPE.COLLECT_BATTERY)
            {
                // Battery SFX
                PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BATTERY_COLLECTED, 1);
                SparkleController.Instance.addSparklesForFruitCollected(5, (int)SparkleScript.SPARKLE_FRAMES.BATTERY, pointX, pointY);
                // The battery triggers the frame's speed boost. Its table score is 6, and it adds
                // no fuse time.
                Frame.Instance.speedBoostBatteryCollected();
            }
            if (itemType == (int)ITEM_TYPE.COLLECT_CLOCK)
            {
                // clcok SFX
                PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CLOCK_COLLECT, 1);
                SparkleController.Instance.addSparklesForFruitCollected(5, (int)SparkleScript.SPARKLE_FRAMES.CLOCK, pointX, pointY);
                // The clock adds 10 to the fuse, the most of any pickup here; gems and cherry add
                // 5 and other fruits 2.
                BikeMaster.Instance.addTimeToFuse(10);
                FlyingScoreController.Instance.addScore(18, pointX, pointY, SCORE_TIME_TOTAL, 0.5f);
            }
        }
    }

    /// <summary>
    /// Polled each LateUpdate by CollectableController. It is true from the first trigger until the
    /// next ActivateItem.
    /// </summary>
    public bool isTriggerSet()
    {
        return collisionTriggered;
    }
}
