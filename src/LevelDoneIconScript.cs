/*
 * Animates one sprite in an end-of-level results panel; the sprite can be an arrow, a score digit,
 * a gem, the trophy, the clock, a time digit, a button or a notice. setIconType picks the role,
 * resets per-run state and fills four ten-entry keyframe tables (X, Y, scale, alpha), one entry
 * per stage. activateIcon shows the object and starts stage 0. Each Update then moves timed stages
 * on by themselves and blends toward the next keyframe, while untimed stages hold until a caller
 * polls the done flags and calls moveToNextStage. Only a LEFT_ARROW instance runs the score, gem
 * and time counting; setRenderDetails then places, sizes, tints and picks the sprite every frame.
 */
using UnityEngine;

/// <summary>
/// Expects a SpriteRenderer on the same GameObject, because setRenderDetails and
/// isPointWithinHotspot fetch one and use it straight away.
/// </summary>
public class LevelDoneIconScript : MonoBehaviour 
{
    /// <summary>
    /// Each value is an index into AvailableImages, so the sprite array set in the inspector must
    /// follow this exact order; the frame tables below are built from these values.
    /// </summary>
    public enum AVAILABLE_IMAGES
    {
        NUMBER_0 = 0,
        NUMBER_1 = 1,
        NUMBER_2 = 2,
        NUMBER_3 = 3,
        NUMBER_4 = 4,
        NUMBER_5 = 5,
        NUMBER_6 = 6,
        NUMBER_7 = 7,
        NUMBER_8 = 8,
        NUMBER_9 = 9,
        EXCLAMATION = 10,
        OUTLINE_GEM = 11,
        FULL_GEM_01 = 12,
        FULL_GEM_02 = 13,
        FULL_GEM_03 = 14,
        FULL_GEM_04 = 15,
        FULL_GEM_05 = 16,
        FULL_GEM_06 = 17,
        FULL_GEM_07 = 18,
        FULL_GEM_08 = 19,
        TROPHY_GOLD = 20,
        TROPHY_SILVER = 21,
        TROPHY_BRONZE = 22,
        CLOCK = 23,
        ARROW_LF_1 = 24,
        ARROW_LF_2 = 25,
        ARROW_LF_3 = 26,
        ARROW_LF_4 = 27,
        ARROW_LF_5 = 28,
        ARROW_LF_6 = 29,
        ARROW_RT_1 = 30,
        ARROW_RT_2 = 31,
        ARROW_RT_3 = 32,
        ARROW_RT_4 = 33,
        ARROW_RT_5 = 34,
        ARROW_RT_6 = 35,
        STEP_UNUSED_1 = 36,
        STEP_UNUSED_2 = 37,
        STEP_TO_NEXT = 38,
        ICON_HIGHLIGHT = 39,
        TEXT_HIGH = 40,
        TEXT_SCORE = 41,
    };

    /// <summary>
    /// The role an element plays. setIconType clamps any int into 0..NOTIFY_SC. Several checks test
    /// ranges such as SCORE_10000000s..SCORE_1s or offsets from FIRST_GEM and ICON_NEXTLEV, so
    /// reordering these entries changes behaviour.
    /// </summary>
    public enum ICON_TYPE
    {
        LEFT_ARROW = 0,
        RIGHT_ARROW = 1,
        SCORE_10000000s = 2,
        SCORE_1000000s = 3,
        SCORE_100000s = 4,
        SCORE_10000s = 5,
        SCORE_1000s = 6,
        SCORE_100s = 7,
        SCORE_10s = 8,
        SCORE_1s = 9,
        FIRST_GEM = 10,
        SECOND_GEM = 11,
        THIRD_GEM = 12,
        TROPHY = 13,
        CLOCK = 14,
        TIME_10s = 15,
        TIME_1s = 16,
        ICON_INTRO_REMOVED = 17,
        ICON_REPLAY_REMOVED = 18,
        ICON_NEXTLEV = 19,
        ICON_HIGHLIT = 20,
        NOTIFY_HI = 21,
        NOTIFY_SC = 22,
    };

    /// <summary>
    /// Each second left on the clock is worth 100 points during TIME_COUNT_UP. setIconType uses the
    /// same rate to predict how wide the final score will be before it lays out the digits.
    /// </summary>
    static long POINTS_PER_SEC_REMAINING = 100;

    /// <summary>
    /// Stage index into TIME_FOR_EACH_STAGE and the keyframe arrays; currentStage is -1 while the
    /// element is inactive or not yet activated. Stages run in this order and moveToNextStage stops
    /// at COMPLETED.
    /// </summary>
    public enum STAGES
    {
        APPEAR = 0,
        MAIN_SCORE_TRANSFER = 1,
        ARROW_TO_GEM_LINE = 2,
        GEMS_COUNT_UP = 3,
        ARROW_TO_TIME_LINE = 4,
        TIME_COUNT_UP = 5,
        ARROW_TO_ICON_LINE = 6,
        AWAIT_INPUT = 7,
        DISAPPEAR = 8,
        COMPLETED = 9,
    };

    public static int SELECT_CANCEL = 0;
    public static int SELECT_REPLAY = 1;
    public static int SELECT_NEXT = 2;

    /// <summary>
    /// A six-frame looping arrow animation. workOutRenderImage wraps both arrows on
    /// LEFT_ARROW_FRAMES.Length, so RIGHT_ARROW_FRAMES must stay the same length.
    /// </summary>
    static int[] LEFT_ARROW_FRAMES
    = new int[] { 
        (int)AVAILABLE_IMAGES.ARROW_LF_1,
        (int)AVAILABLE_IMAGES.ARROW_LF_2,
        (int)AVAILABLE_IMAGES.ARROW_LF_3,
        (int)AVAILABLE_IMAGES.ARROW_LF_4,
        (int)AVAILABLE_IMAGES.ARROW_LF_5,
        (int)AVAILABLE_IMAGES.ARROW_LF_6 };

    static int[] RIGHT_ARROW_FRAMES
    = new int[] { 
        (int)AVAILABLE_IMAGES.ARROW_RT_1,
        (int)AVAILABLE_IMAGES.ARROW_RT_2,
        (int)AVAILABLE_IMAGES.ARROW_RT_3,
        (int)AVAILABLE_IMAGES.ARROW_RT_4,
        (int)AVAILABLE_IMAGES.ARROW_RT_5,
        (int)AVAILABLE_IMAGES.ARROW_RT_6 };


    /// <summary>
    /// Indexed directly by a digit 0-9 to get the sprite index for that digit.
    /// </summary>
    static int[] NUMBER_FRAMES
    = new int[] { 
        (int)AVAILABLE_IMAGES.NUMBER_0,
        (int)AVAILABLE_IMAGES.NUMBER_1,
        (int)AVAILABLE_IMAGES.NUMBER_2,
        (int)AVAILABLE_IMAGES.NUMBER_3,
        (int)AVAILABLE_IMAGES.NUMBER_4,
        (int)AVAILABLE_IMAGES.NUMBER_5,
        (int)AVAILABLE_IMAGES.NUMBER_6,
        (int)AVAILABLE_IMAGES.NUMBER_7,
        (int)AVAILABLE_IMAGES.NUMBER_8,
        (int)AVAILABLE_IMAGES.NUMBER_9, };

    /// <summary>
    /// Entry 0 is the empty outline shown for an uncollected gem. Entries 1-8 are the collected-gem
    /// loop, and the loop wraps back to 1 so the outline never appears inside it.
    /// </summary>
    static int[] GEM_FRAMES
    = new int[] { 
        (int)AVAILABLE_IMAGES.OUTLINE_GEM,
        (int)AVAILABLE_IMAGES.FULL_GEM_01,
        (int)AVAILABLE_IMAGES.FULL_GEM_02,
        (int)AVAILABLE_IMAGES.FULL_GEM_03,
        (int)AVAILABLE_IMAGES.FULL_GEM_04,
        (int)AVAILABLE_IMAGES.FULL_GEM_05,
        (int)AVAILABLE_IMAGES.FULL_GEM_06,
        (int)AVAILABLE_IMAGES.FULL_GEM_07,
        (int)AVAILABLE_IMAGES.FULL_GEM_08 };

    /// <summary>
    /// Indexed directly by the number of gems collected: 1 bronze, 2 silver, 3 gold. Entry 0 is the
    /// plain value 0, i.e. image index 0. Gem counts outside 0..3 fall outside this array.
    /// </summary>
    static int[] TROPHY_FRAMES
    = new int[] {     0,
        (int)AVAILABLE_IMAGES.TROPHY_BRONZE,
        (int)AVAILABLE_IMAGES.TROPHY_SILVER,
        (int)AVAILABLE_IMAGES.TROPHY_GOLD};

    static int[] CLOCK_FRAMES
    = new int[] { (int)AVAILABLE_IMAGES.CLOCK};

    /// <summary>
    /// Indexed by iconType minus ICON_NEXTLEV, so ICON_NEXTLEV gets entry 0 and ICON_HIGHLIT gets
    /// entry 1.
    /// </summary>
    static int[] ICON_FRAMES
    = new int[] { (int)AVAILABLE_IMAGES.STEP_TO_NEXT, (int)AVAILABLE_IMAGES.ICON_HIGHLIGHT };

    /// <summary>
    /// Entry 0 is used by NOTIFY_HI and entry 1 by NOTIFY_SC.
    /// </summary>
    static int[] HI_FRAMES
    = new int[] { (int)AVAILABLE_IMAGES.TEXT_HIGH, (int)AVAILABLE_IMAGES.TEXT_SCORE };

    /// <summary>
    /// Sprites indexed by AVAILABLE_IMAGES values, so it needs at least 42 entries (indices 0 to
    /// 41) for every lookup to stay in range.
    /// </summary>
    public Sprite[] AvailableImages;
    /// <summary>
    /// Clamped ICON_TYPE value stored by setIconType; every per-type branch in Update, render and
    /// image selection tests it.
    /// </summary>
    int iconType;
    /// <summary>
    /// Current frame within the arrow or gem animation. Timing comes from timerForInternalAnimStep,
    /// which carries leftover time between steps.
    /// </summary>
    int animFrameWithinType;
    float timerForInternalAnimStep;

    /// <summary>
    /// Accumulates frame time until the next score or time tick. Holding an input button jumps it
    /// to the threshold so a tick fires every frame.
    /// </summary>
    float timerForDigitTransfer;
    float timerForGemCountUp;
    /// <summary>
    /// Phase of the gem count-up: 0-2 pop each gem in turn, 3 swaps the gems for the trophy, 4
    /// settles the trophy, and anything above 4 means finished.
    /// </summary>
    int gemNumberCountingUp;

    /// <summary>
    /// Scale and alpha for the three gems and the trophy. A LEFT_ARROW computes them during
    /// GEMS_COUNT_UP; on gem and trophy elements they override the keyframe scale and alpha every
    /// Update.
    /// </summary>
    float gem1Scale;
    float gem2Scale;
    float gem3Scale;
    float trophyScale;
    float gem1Alpha;
    float gem2Alpha;
    float gem3Alpha;
    float trophyAlpha;

    /// <summary>
    /// Level results taken in by setIconType. The seconds value then counts down during
    /// TIME_COUNT_UP or is replaced through receiveTimeRemaining.
    /// </summary>
    long scoreFromLevel;
    int numGemsCollectedOnLevel;
    int totalSecondsRemainingOnLevel;

    /// <summary>
    /// Displayed score as eight separate place-value digits, each kept between 0 and 9 by the add
    /// methods. The SCORE_* elements draw the digit that matches their place.
    /// </summary>
    int scoreTransferred_10000000s;
    int scoreTransferred_1000000s;
    int scoreTransferred_100000s;
    int scoreTransferred_10000s;
    int scoreTransferred_1000s;
    int scoreTransferred_100s;
    int scoreTransferred_10s;
    int scoreTransferred_1s;
    /// <summary>
    /// Recomputed only by receiveTransferredScore. The add methods change the digits without
    /// updating it.
    /// </summary>
    long scoreTransferredTotal;

    /// <summary>
    /// Latched completion signals for the three untimed stages, read through the is...Done methods
    /// and cleared by the matching notify...Handled methods.
    /// </summary>
    bool scoreTransferDone;
    bool gemAndTrophyDone;
    bool timeTransferDone;

    /// <summary>
    /// Duration in seconds of each stage, in STAGES order. A positive time makes the stage blend
    /// toward the next keyframe and then advance by itself. Zero makes the stage hold until
    /// moveToNextStage is called from outside.
    /// </summary>
    public static float[] TIME_FOR_EACH_STAGE
    = new float[] {
        0.75f, 
        0, 
        0.75f, 
        0, 
        0.75f,
        0, 
        0.75f,
        0,
        0.5f,
        0};

    /// <summary>
    /// A score tick every 0.1 s; TIME_COUNT_UP uses three quarters of this, 0.075 s per second
    /// converted.
    /// </summary>
    public static float DIGIT_TRANSFER_STEP_TIME = 0.1f;
    public static float ARROW_ANIM_STEP_TIME = 0.1f;
    /// <summary>
    /// GEM_POPUP_TIME is the base length of each gem count-up phase. Phases 3 and 4 multiply it by
    /// 2.0 and 1.5.
    /// </summary>
    public static float GEM_ANIM_STEP_TIME = 0.1f;
    public static float GEM_POPUP_TIME = 0.35f;

    /// <summary>
    /// Seconds spent in the current stage. It is reset on each stage change and divided by the
    /// stage time to get blend progress.
    /// </summary>
    float timeElapsedOnStage;
    int currentStage;
    /// <summary>
    /// Per-stage keyframes, each sized TOTAL_DEFINED_STAGES() in Awake and filled by setIconType.
    /// Update blends entry currentStage toward entry currentStage+1.
    /// </summary>
    float[] iconStageXP;
    float[] iconStageYP;
    float[] iconStageScale;
    float[] iconStageAlpha;
    /// <summary>
    /// The blended transform values for this frame. Update writes them and setRenderDetails and
    /// isPointWithinHotspot read them.
    /// </summary>
    float curXp;
    float curYp;
    float curScale;
    float curAlpha;
    /// <summary>
    /// True between activateIcon and deactivateIcon. Most queries return inactive results while it
    /// is false.
    /// </summary>
    bool elementOnScreen;
    int currentIconSelection;
    /// <summary>
    /// Sine bob state used by the notify types: a 3-second cycle that swings X between -2 and +2.
    /// </summary>
    bool iconNeedsSineWave;
    float sinAngle;
    float sinTimePerCycle;
    float sinCurTime;
    float sinCurVal;
    /// <summary>
    /// Brightness pulse state. It runs on a 1.5-second cycle for the notify types and a 1.0-second
    /// cycle for the trophy.
    /// </summary>
    bool iconNeedsSlowGlow;
    float glowAngle;
    float glowTimePerCycle;
    float glowCurTime;
    float glowCurVal;
    /// <summary>
    /// Colour flicker for the score digits: for 2 s the colour is re-randomised every 0.025 s, then
    /// it stays white for 5 s, and the cycle repeats.
    /// </summary>
    bool iconNeedsRGBRandom;
    float timePerRGBChange;
    float timeSinceRGBChange;
    float totalTimeRGBChangeOn;
    float totalTimeRGBChangeOff;
    float currentTimeRGBChangeOnOff;
    bool thisIsIndexZeroElement;
    /// <summary>
    /// Tick counters that raise the sound pitch a little on every tick. Only Awake resets them, so
    /// they keep climbing across repeated runs on the same instance.
    /// </summary>
    int timesAroundScoreLoop;
    int timesAroundGemLoop;
    int timesAroundTimeLoop;

    /// <summary>
    /// Number of ICON_TYPE values (23); the upper bound for clamping in setIconType.
    /// </summary>
    public static int TOTAL_DEFINED_ICON_TYPES()
    {
        return (int)ICON_TYPE.NOTIFY_SC + 1;
    }

    /// <summary>
    /// Number of stages (10); the length of each keyframe array.
    /// </summary>
    public static int TOTAL_DEFINED_STAGES()
    {
        return (int)STAGES.COMPLETED + 1;
    }

    /// <summary>
    /// Starts hidden at stage -1 and allocates the keyframe arrays. setIconType must run after
    /// Awake because it writes into these arrays.
    /// </summary>
    void Awake()
    {
        deactivateIcon();
        int totalStages = TOTAL_DEFINED_STAGES();
        iconStageXP = new float[totalStages];
        iconStageYP = new float[totalStages];
        iconStageScale = new float[totalStages];
        iconStageAlpha = new float[totalStages];
        // Starts as the same value as SELECT_NEXT. Only setCurrentSelection changes it afterwards.
        currentIconSelection = 2;
        thisIsIndexZeroElement = false;
        timesAroundScoreLoop = 0;
        timesAroundGemLoop = 0;
        timesAroundTimeLoop = 0;
    }

    /// <summary>
    /// Hides the object and marks it inactive. Stage -1 makes GetCurrentStage and the disappear
    /// queries report nothing, and lets activateIcon start it again.
    /// </summary>
    public void deactivateIcon()
    {
        gameObject.SetActive(false);
        elementOnScreen = false;
        currentStage = -1;
    }

    public void SetAsZeroIndexElement()
    {
        thisIsIndexZeroElement = true;
    }

    /// <summary>
    /// Counts decimal digits by threshold, capped at 8 to match the eight digit elements. Example:
    /// 7500 is below 10000 but not below 1000, so 4. Zero and negative values give 1, and anything
    /// from 10,000,000 up gives 8.
    /// </summary>
    public int countDigitsForScoreValue(long pVal)
    {
        if (pVal < 10)
        {
            return 1;
        }
        else if (pVal < 100)
        {
            return 2;
        }
        else if (pVal < 1000)
        {
            return 3;
        }
        else if (pVal < 10000)
        {
            return 4;
        }
        else if (pVal < 100000)
        {
            return 5;
        }
        else if (pVal < 1000000)
        {
            return 6;
        }
        else if (pVal < 10000000)
        {
            return 7;
        }
        return 8;
    }

    /// <summary>
    /// Prepares the element for one results run: it clamps the type, resets every timer, digit,
    /// flag and effect, and writes this type's keyframe tables. It leaves the object hidden at
    /// stage -1, so activateIcon must follow to start it. The pHighScore argument is not read here.
    /// </summary>
    public void setIconType(int pType, long pScoreFromLevel, int pGemsCollected, int pTotalSecsRemaining, long pHighScore)
    {
        // Clamps out-of-range types so the later lookups stay in bounds; for example -3 becomes
        // LEFT_ARROW (0) and 30 becomes NOTIFY_SC (22).
        if (pType < 0)
        {
            pType = 0;
        }
        if (pType >= TOTAL_DEFINED_ICON_TYPES())
        {
            pType = TOTAL_DEFINED_ICON_TYPES() - 1;
        }
        iconType = pType;
        animFrameWithinType = 0;
        timerForInternalAnimStep = 0;

        timerForDigitTransfer = 0;
        timerForGemCountUp = 0;
        gem1Scale = 0;
        gem2Scale = 0;
        gem3Scale = 0;
        trophyScale = 0;

        gem1Alpha = 0;
        gem2Alpha = 0;
        gem3Alpha = 0;
        trophyAlpha = 0;

        gemNumberCountingUp = 0;
        scoreFromLevel = pScoreFromLevel;
        numGemsCollectedOnLevel = pGemsCollected;
        totalSecondsRemainingOnLevel = pTotalSecsRemaining;

        scoreTransferred_10000000s = 0;
        scoreTransferred_1000000s = 0;
        scoreTransferred_100000s = 0;
        scoreTransferred_10000s = 0;
        scoreTransferred_1000s = 0;
        scoreTransferred_100s = 0;
        scoreTransferred_10s = 0;
        scoreTransferred_1s = 0;
        timeElapsedOnStage = 0;
        scoreTransferDone = false;
        gemAndTrophyDone = false;
        timeTransferDone = false;
        // Keeps the element at stage -1 until activateIcon, even if it was mid-run before this
        // call.
        currentStage = -1;

        iconNeedsSineWave = false;
        sinAngle = 0;
        sinTimePerCycle = 3;
        sinCurTime = 0;
        sinCurVal = 0;

        iconNeedsSlowGlow = false;
        glowAngle = 0;
        glowTimePerCycle = 1.5f;
        glowCurTime = 0;
        glowCurVal = 0;

        iconNeedsRGBRandom = false;

        timePerRGBChange = 0.025f;
        timeSinceRGBChange = 0;
        totalTimeRGBChangeOn = 2;
        totalTimeRGBChangeOff = 5;
        currentTimeRGBChangeOnOff = 0;


        // Both notify texts bob sideways and pulse in brightness.
        if (pType == (int)ICON_TYPE.NOTIFY_HI || pType == (int)ICON_TYPE.NOTIFY_SC)
        {
            iconNeedsSineWave = true;
            iconNeedsSlowGlow = true;
        }

        // All eight score digit elements get the colour flicker; setRenderDetails applies it only
        // while the high-score check passes.
        if (pType >= (int)ICON_TYPE.SCORE_10000000s && pType <= (int)ICON_TYPE.SCORE_1s)
        {
            iconNeedsRGBRandom = true;
        }

        // The trophy pulses faster than the notify texts, on a 1-second cycle.
        if (pType == (int)ICON_TYPE.TROPHY)
        {
            iconNeedsSlowGlow = true;
            glowTimePerCycle = 1.0f;
        }

        // Predicts the final score, level score plus the time bonus, so the digits are centred for
        // their final width from the start. Example: 4500 points and 30 seconds give 4500 + 30*100
        // = 7500, which has 4 digits.
        long theScore = pScoreFromLevel + (pTotalSecsRemaining * POINTS_PER_SEC_REMAINING);
        int numDigs = countDigitsForScoreValue(theScore);
        // X of the ones digit when all eight digits show. Digits sit one unit apart to the left,
        // so with eight digits they span -3.5..3.5. Each missing digit moves the ones position
        // left by half a unit, which keeps the row centred: 4 digits give 3.5 - 0.5*4 = 1.5, so
        // the thousands digit lands at -1.5.
        float startXp = 3.5f;
        if (numDigs < 8)
        {
            int missingSpaces = (8-numDigs);
            float shiftFloat = 0.5f * missingSpaces;
            startXp = startXp - shiftFloat;
        }

        // The left arrow walks down the panel rows. It grows in at Y 3 (score row), moves to Y 1
        // (gem row), Y -1 (time row) and Y -3 (button row), stepping X in by half a unit per row.
        // In DISAPPEAR it shrinks to scale 0 and alpha 0 while sliding to X 0.
        if (pType == (int)ICON_TYPE.LEFT_ARROW)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            iconStageXP[stage0] = -4.5f;
            iconStageXP[stage1] = -4.5f;
            iconStageXP[stage2] = -4.5f;

            iconStageXP[stage3] = -4.0f;
            iconStageXP[stage4] = -4.0f;

            iconStageXP[stage5] = -3.5f;
            iconStageXP[stage6] = -3.5f;

            iconStageXP[stage7] = -4.5f;
            iconStageXP[stage8] = -4.5f;
            iconStageXP[stage9] = 0f;

            iconStageYP[stage0] = 00f;
            iconStageYP[stage1] = 03f;
            iconStageYP[stage2] = 03f;

            iconStageYP[stage3] = 01f;
            iconStageYP[stage4] = 01f;

            iconStageYP[stage5] = -01f;
            iconStageYP[stage6] = -01f;

            iconStageYP[stage7] = -03f;
            iconStageYP[stage8] = -03f;
            iconStageYP[stage9] = 00f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 01f;
            iconStageScale[stage2] = 01f;

            iconStageScale[stage3] = 01f;
            iconStageScale[stage4] = 01f;

            iconStageScale[stage5] = 01f;
            iconStageScale[stage6] = 01f;

            iconStageScale[stage7] = 01f;
            iconStageScale[stage8] = 01f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 01f;
            iconStageAlpha[stage2] = 01f;

            iconStageAlpha[stage3] = 01f;
            iconStageAlpha[stage4] = 01f;

            iconStageAlpha[stage5] = 01f;
            iconStageAlpha[stage6] = 01f;

            iconStageAlpha[stage7] = 01f;
            iconStageAlpha[stage8] = 01f;
            iconStageAlpha[stage9] = 00f;
        }

        // Mirror of the left arrow on the right side, except it stays at X 4.5 while it shrinks
        // away in DISAPPEAR.
        if (pType == (int)ICON_TYPE.RIGHT_ARROW)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            iconStageXP[stage0] = 4.5f;
            iconStageXP[stage1] = 4.5f;
            iconStageXP[stage2] = 4.5f;

            iconStageXP[stage3] = 4.0f;
            iconStageXP[stage4] = 4.0f;

            iconStageXP[stage5] = 3.5f;
            iconStageXP[stage6] = 3.5f;

            iconStageXP[stage7] = 4.5f;
            iconStageXP[stage8] = 4.5f;
            iconStageXP[stage9] = 4.5f;

            iconStageYP[stage0] = 00f;
            iconStageYP[stage1] = 03f;
            iconStageYP[stage2] = 03f;

            iconStageYP[stage3] = 01f;
            iconStageYP[stage4] = 01f;

            iconStageYP[stage5] = -01f;
            iconStageYP[stage6] = -01f;

            iconStageYP[stage7] = -03f;
            iconStageYP[stage8] = -03f;
            iconStageYP[stage9] = 00f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 01f;
            iconStageScale[stage2] = 01f;

            iconStageScale[stage3] = 01f;
            iconStageScale[stage4] = 01f;

            iconStageScale[stage5] = 01f;
            iconStageScale[stage6] = 01f;

            iconStageScale[stage7] = 01f;
            iconStageScale[stage8] = 01f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 01f;
            iconStageAlpha[stage2] = 01f;

            iconStageAlpha[stage3] = 01f;
            iconStageAlpha[stage4] = 01f;

            iconStageAlpha[stage5] = 01f;
            iconStageAlpha[stage6] = 01f;

            iconStageAlpha[stage7] = 01f;
            iconStageAlpha[stage8] = 01f;
            iconStageAlpha[stage9] = 00f;
        }

        // Score digits sit on the top row (Y 3) for the whole run. They grow in during APPEAR and
        // shrink away during DISAPPEAR. A digit whose place exceeds the predicted digit count is
        // pushed 100 units left, which is off-screen.
        if (pType >= (int)ICON_TYPE.SCORE_10000000s && pType <= (int)ICON_TYPE.SCORE_1s)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            // onScreenXp is the distance of this place left of the ones digit; shiftXp is set to
            // 100 when the place is not needed.
            float onScreenXp = 0.0f;
            float shiftXp = 0;

            if (pType == (int)ICON_TYPE.SCORE_10000000s)
            {
                onScreenXp = 7.0f;
                if (numDigs < 8)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_1000000s)
            {
                onScreenXp = 6.0f;
                if (numDigs < 7)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_100000s)
            {
                onScreenXp = 5.0f;
                if (numDigs < 6)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_10000s)
            {
                onScreenXp = 4.0f;
                if (numDigs < 5)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_1000s)
            {
                onScreenXp = 3.0f;
                if (numDigs < 4)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_100s)
            {
                onScreenXp = 2.0f;
                if (numDigs < 3)
                {
                    shiftXp = 100.0f;
                }
            }
            if (pType == (int)ICON_TYPE.SCORE_10s)
            {
                onScreenXp = 1.0f;
                if (numDigs < 2)
                {
                    shiftXp = 100.0f;
                }
            }
            // numDigs is never below 1, so the ones digit always stays on screen.
            if (pType == (int)ICON_TYPE.SCORE_1s)
            {
                onScreenXp = 0.0f;
                if (numDigs < 1)
                {
                    shiftXp = 100.0f;
                }
            }

            // Example with 4 predicted digits (startXp 1.5): the thousands digit lands at 1.5 - 3
            // = -1.5, while the ten-thousands digit lands at 1.5 - 4 - 100 = -102.5.
            float onScreenReal = (startXp - onScreenXp) - shiftXp;

            iconStageXP[stage0] = onScreenReal;
            iconStageXP[stage1] = onScreenReal;
            iconStageXP[stage2] = onScreenReal;

            iconStageXP[stage3] = onScreenReal;
            iconStageXP[stage4] = onScreenReal;

            iconStageXP[stage5] = onScreenReal;
            iconStageXP[stage6] = onScreenReal;

            iconStageXP[stage7] = onScreenReal;
            iconStageXP[stage8] = onScreenReal;
            iconStageXP[stage9] = 00f;

            iconStageYP[stage0] = 03f;
            iconStageYP[stage1] = 03f;
            iconStageYP[stage2] = 03f;

            iconStageYP[stage3] = 03f;
            iconStageYP[stage4] = 03f;

            iconStageYP[stage5] = 03f;
            iconStageYP[stage6] = 03f;

            iconStageYP[stage7] = 03f;
            iconStageYP[stage8] = 03f;
            iconStageYP[stage9] = 00f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 01f;
            iconStageScale[stage2] = 01f;

            iconStageScale[stage3] = 01f;
            iconStageScale[stage4] = 01f;

            iconStageScale[stage5] = 01f;
            iconStageScale[stage6] = 01f;

            iconStageScale[stage7] = 01f;
            iconStageScale[stage8] = 01f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 01f;
            iconStageAlpha[stage2] = 01f;

            iconStageAlpha[stage3] = 01f;
            iconStageAlpha[stage4] = 01f;

            iconStageAlpha[stage5] = 01f;
            iconStageAlpha[stage6] = 01f;

            iconStageAlpha[stage7] = 01f;
            iconStageAlpha[stage8] = 01f;
            iconStageAlpha[stage9] = 00f;
        }

        // Gems and trophy sit on the gem row. Their keyframes keep scale and alpha at 0 because
        // Update replaces those with the counted gem values. During ARROW_TO_ICON_LINE they drift
        // from Y 1 to Y 0, and the trophy's 1.5 to 0 entries drive its shrink in DISAPPEAR.
        if (pType == (int)ICON_TYPE.FIRST_GEM
            || pType == (int)ICON_TYPE.SECOND_GEM
            || pType == (int)ICON_TYPE.THIRD_GEM
            || pType == (int)ICON_TYPE.TROPHY)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            // This default is replaced for each of the four types this block handles.
            float onScreenXp = -3.0f;

            if (pType == (int)ICON_TYPE.FIRST_GEM)
            {
                // Gems are spread two units apart around the centre, and the trophy takes the
                // centre spot.
                onScreenXp = -2.0f;
            }
            if (pType == (int)ICON_TYPE.SECOND_GEM)
            {
                onScreenXp = 0.0f;
            }
            if (pType == (int)ICON_TYPE.THIRD_GEM)
            {
                onScreenXp = 2.0f;
            }
            if (pType == (int)ICON_TYPE.TROPHY)
            {
                onScreenXp = 0.0f;
            }

            iconStageXP[stage0] = onScreenXp;
            iconStageXP[stage1] = onScreenXp;
            iconStageXP[stage2] = onScreenXp;

            iconStageXP[stage3] = onScreenXp;
            iconStageXP[stage4] = onScreenXp;

            iconStageXP[stage5] = onScreenXp;
            iconStageXP[stage6] = onScreenXp;

            iconStageXP[stage7] = onScreenXp;
            iconStageXP[stage8] = onScreenXp;
            iconStageXP[stage9] = 00f;

            iconStageYP[stage0] = 01f;
            iconStageYP[stage1] = 01f;
            iconStageYP[stage2] = 01f;

            iconStageYP[stage3] = 01f;
            iconStageYP[stage4] = 01f;

            iconStageYP[stage5] = 01f;
            iconStageYP[stage6] = 01f;

            iconStageYP[stage7] = 00f;
            iconStageYP[stage8] = 00f;
            iconStageYP[stage9] = 00f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 00f;
            iconStageScale[stage2] = 00f;

            iconStageScale[stage3] = 00f;
            iconStageScale[stage4] = 00f;

            iconStageScale[stage5] = 00f;
            iconStageScale[stage6] = 00f;

            iconStageScale[stage7] = 01.5f;
            iconStageScale[stage8] = 01.5f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 00f;
            iconStageAlpha[stage2] = 00f;

            iconStageAlpha[stage3] = 00f;
            iconStageAlpha[stage4] = 00f;

            iconStageAlpha[stage5] = 00f;
            iconStageAlpha[stage6] = 00f;

            iconStageAlpha[stage7] = 01f;
            iconStageAlpha[stage8] = 01f;
            iconStageAlpha[stage9] = 00f;
        }

        // The clock and time digits show only on the time row. During ARROW_TO_TIME_LINE they fade
        // in and grow from 0 to full size. They hold through TIME_COUNT_UP, then fade out and
        // shrink during ARROW_TO_ICON_LINE. The clock grows to 1.5 while the digits grow to 1.
        if (pType == (int)ICON_TYPE.CLOCK
            || pType == (int)ICON_TYPE.TIME_10s
            || pType == (int)ICON_TYPE.TIME_1s)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            // The default is replaced for the clock and kept nowhere else, since both digit types
            // set their own X below.
            float onScreenXp = -1.5f;
            float endMaxSize = 1.0f;

            if (pType == (int)ICON_TYPE.CLOCK)
            {
                onScreenXp = -1.5f;
                endMaxSize = 1.5f;
            }
            if (pType == (int)ICON_TYPE.TIME_10s)
            {
                onScreenXp = 0.5f;
            }
            if (pType == (int)ICON_TYPE.TIME_1s)
            {
                onScreenXp = 1.5f;
            }

            iconStageXP[stage0] = onScreenXp;
            iconStageXP[stage1] = onScreenXp;
            iconStageXP[stage2] = onScreenXp;

            iconStageXP[stage3] = onScreenXp;
            iconStageXP[stage4] = onScreenXp;

            iconStageXP[stage5] = onScreenXp;
            iconStageXP[stage6] = onScreenXp;

            iconStageXP[stage7] = onScreenXp;
            iconStageXP[stage8] = onScreenXp;
            iconStageXP[stage9] = onScreenXp;

            iconStageYP[stage0] = -01f;
            iconStageYP[stage1] = -01f;
            iconStageYP[stage2] = -01f;

            iconStageYP[stage3] = -01f;
            iconStageYP[stage4] = -01f;

            iconStageYP[stage5] = -01f;
            iconStageYP[stage6] = -01f;

            iconStageYP[stage7] = -01f;
            iconStageYP[stage8] = -01f;
            iconStageYP[stage9] = 00f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 00f;
            iconStageScale[stage2] = 00f;

            iconStageScale[stage3] = 00f;
            iconStageScale[stage4] = 00f;

            iconStageScale[stage5] = endMaxSize;
            iconStageScale[stage6] = endMaxSize;

            iconStageScale[stage7] = 00f;
            iconStageScale[stage8] = 00f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 00f;
            iconStageAlpha[stage2] = 00f;

            iconStageAlpha[stage3] = 00f;
            iconStageAlpha[stage4] = 01f;

            iconStageAlpha[stage5] = 01f;
            iconStageAlpha[stage6] = 00f;

            iconStageAlpha[stage7] = 00f;
            iconStageAlpha[stage8] = 00f;
            iconStageAlpha[stage9] = 00f;
        }

        // The next-level button and its highlight grow in on the bottom row during
        // ARROW_TO_ICON_LINE. They stay at full size through AWAIT_INPUT and shrink away in
        // DISAPPEAR.
        if (pType == (int)ICON_TYPE.ICON_NEXTLEV
            || pType == (int)ICON_TYPE.ICON_HIGHLIT)
        {
            int stage0 = (int)STAGES.APPEAR;
            int stage1 = (int)STAGES.MAIN_SCORE_TRANSFER;
            int stage2 = (int)STAGES.ARROW_TO_GEM_LINE;
            int stage3 = (int)STAGES.GEMS_COUNT_UP;
            int stage4 = (int)STAGES.ARROW_TO_TIME_LINE;
            int stage5 = (int)STAGES.TIME_COUNT_UP;
            int stage6 = (int)STAGES.ARROW_TO_ICON_LINE;
            int stage7 = (int)STAGES.AWAIT_INPUT;
            int stage8 = (int)STAGES.DISAPPEAR;
            int stage9 = (int)STAGES.COMPLETED;

            // Both types handled here replace this default with 0.
            float onScreenXp = -2.5f;

            if (pType == (int)ICON_TYPE.ICON_NEXTLEV)
            {
                onScreenXp = 0f;
            }
            if (pType == (int)ICON_TYPE.ICON_HIGHLIT)
            {
                onScreenXp = 0f;
            }

            iconStageXP[stage0] = onScreenXp;
            iconStageXP[stage1] = onScreenXp;
            iconStageXP[stage2] = onScreenXp;

            iconStageXP[stage3] = onScreenXp;
            iconStageXP[stage4] = onScreenXp;

            iconStageXP[stage5] = onScreenXp;
            iconStageXP[stage6] = onScreenXp;

            iconStageXP[stage7] = onScreenXp;
            iconStageXP[stage8] = onScreenXp;
            iconStageXP[stage9] = onScreenXp;

            iconStageYP[stage0] = -3f;
            iconStageYP[stage1] = -3f;
            iconStageYP[stage2] = -3f;

            iconStageYP[stage3] = -3f;
            iconStageYP[stage4] = -3f;

            iconStageYP[stage5] = -3f;
            iconStageYP[stage6] = -3f;

            iconStageYP[stage7] = -3f;
            iconStageYP[stage8] = -3f;
            iconStageYP[stage9] = 0f;

            iconStageScale[stage0] = 00f;
            iconStageScale[stage1] = 00f;
            iconStageScale[stage2] = 00f;

            iconStageScale[stage3] = 00f;
            iconStageScale[stage4] = 00f;

            iconStageScale[stage5] = 00f;
            iconStageScale[stage6] = 01f;

            iconStageScale[stage7] = 01f;
            iconStageScale[stage8] = 01f;
            iconStageScale[stage9] = 00f;

            iconStageAlpha[stage0] = 00f;
            iconStageAlpha[stage1] = 00f;
            iconStageAlpha[stage2] = 00f;

            iconStageAlpha[stage3] = 00f;
            iconStageAlpha[stage4] = 00f;

            iconStageAlpha[stage5] = 00f;
            iconStageAlpha[stage6] = 01f;

            iconStageAlpha[stage7] = 01f;
            iconStageAlpha[stage8] = 01f;
            iconStageAlpha[stage9] = 00f;
        }

        // The notify texts rise from Y 0 to their row during APPEAR at half scale, stay there, and
        // shrink and fade in DISAPPEAR. The raw indices 0-9 follow STAGES order.
        if (pType == (int)ICON_TYPE.NOTIFY_HI
            || pType == (int)ICON_TYPE.NOTIFY_SC)
        {
            float iconHeight = 4.0f;

            // NOTIFY_HI sits above NOTIFY_SC, at Y 4 against Y 2.
            if (pType == (int)ICON_TYPE.NOTIFY_HI)
            {
                iconHeight = 4.0f;
            }
            if (pType == (int)ICON_TYPE.NOTIFY_SC)
            {
                iconHeight = 2.0f;
            }

            // These X keyframes are not used for placement while the sine bob is on, because
            // setRenderDetails then uses the sine value as X.
            iconStageXP[0] = 0;
            iconStageXP[1] = 0;
            iconStageXP[2] = 0;

            iconStageXP[3] = 0;
            iconStageXP[4] = 0;

            iconStageXP[5] = 0;
            iconStageXP[6] = 0;

            iconStageXP[7] = 0;
            iconStageXP[8] = 0;
            iconStageXP[9] = 0;

            iconStageYP[0] = 0;
            iconStageYP[1] = iconHeight;
            iconStageYP[2] = iconHeight;

            iconStageYP[3] = iconHeight;
            iconStageYP[4] = iconHeight;

            iconStageYP[5] = iconHeight;
            iconStageYP[6] = iconHeight;

            iconStageYP[7] = iconHeight;
            iconStageYP[8] = iconHeight;
            iconStageYP[9] = 00f;

            iconStageScale[0] = 00;
            iconStageScale[1] = .5f;
            iconStageScale[2] = .5f;

            iconStageScale[3] = .5f;
            iconStageScale[4] = .5f;

            iconStageScale[5] = .5f;
            iconStageScale[6] = .5f;

            iconStageScale[7] = .5f;
            iconStageScale[8] = .5f;
            iconStageScale[9] = 00f;

            iconStageAlpha[0] = 00f;
            iconStageAlpha[1] = 01f;
            iconStageAlpha[2] = 01f;

            iconStageAlpha[3] = 01f;
            iconStageAlpha[4] = 01f;

            iconStageAlpha[5] = 01f;
            iconStageAlpha[6] = 01f;

            iconStageAlpha[7] = 01f;
            iconStageAlpha[8] = 01f;
            iconStageAlpha[9] = 00f;
        }
    }

    /// <summary>
    /// Calls while already on screen are ignored, so a running element is not restarted. It resets
    /// stage timing and flags, but not the transferred digits or the time count, which only
    /// setIconType and the receive methods set.
    /// </summary>
    public void activateIcon()
    {
        if (!(elementOnScreen))
        {
            gameObject.SetActive(true);
            elementOnScreen = true;
            timeElapsedOnStage = 0;

            timerForInternalAnimStep = 0;
            timerForDigitTransfer = 0;
            timerForGemCountUp = 0;
            gemNumberCountingUp = 0;
            currentStage = 0;
            scoreTransferDone = false;
            gemAndTrophyDone = false;
            timeTransferDone = false;
        }
    }

    /// <summary>
    /// Update keeps re-latching each done flag every tick while its stage is still current.
    /// Clearing it with the matching notify method therefore only sticks once the caller has moved
    /// the stage on.
    /// </summary>
    public bool isScoreTransferDone()
    {
        return scoreTransferDone;
    }

    public void notifyScoreTransferDoneHandled()
    {
        scoreTransferDone = false;
    }

    public bool isGemStageDone()
    {
        return gemAndTrophyDone;
    }

    public void notifyGemStageDoneHandled()
    {
        gemAndTrophyDone = false;
    }

    public bool isTimeStageDone()
    {
        return timeTransferDone;
    }

    public void notifyTimeStageDoneHandled()
    {
        timeTransferDone = false;
    }

    /// <summary>
    /// Lets a caller copy the LEFT_ARROW's counted gem and trophy values onto a gem or trophy
    /// element, whose Update then uses them as its scale.
    /// </summary>
    public void receiveGemAndTrophyScales(float pGem1, float pGem2, float pGem3, float pTrophy)
    {
        gem1Scale = pGem1;
        gem2Scale = pGem2;
        gem3Scale = pGem3;
        trophyScale = pTrophy;
    }

    /// <summary>
    /// Same as receiveGemAndTrophyScales, but for alpha.
    /// </summary>
    public void receiveGemAndTrophyAlphas(float pGem1, float pGem2, float pGem3, float pTrophy)
    {
        gem1Alpha = pGem1;
        gem2Alpha = pGem2;
        gem3Alpha = pGem3;
        trophyAlpha = pTrophy;
    }

    /// <summary>
    /// Digits arrive most significant first and the total is rebuilt in long arithmetic. Example:
    /// 0,0,0,1,2,3,4,5 gives 12345. The digits are stored as given, and workOutRenderImage indexes
    /// NUMBER_FRAMES with them, so each must be 0-9.
    /// </summary>
    public void receiveTransferredScore( int digit8,int digit7, int digit6, int digit5, int digit4, int digit3, int digit2, int digit1)
    {
        scoreTransferred_10000000s = digit8;
        scoreTransferred_1000000s = digit7;
        scoreTransferred_100000s = digit6;

        scoreTransferred_10000s = digit5;
        scoreTransferred_1000s = digit4;
        scoreTransferred_100s = digit3;

        scoreTransferred_10s = digit2;
        scoreTransferred_1s = digit1;

        scoreTransferredTotal = scoreTransferred_10000000s * 10000000L;

		scoreTransferredTotal += (scoreTransferred_1000000s * 1000000L);
		scoreTransferredTotal += (scoreTransferred_100000s * 100000L);
		scoreTransferredTotal += (scoreTransferred_10000s * 10000L);
		scoreTransferredTotal += (scoreTransferred_1000s * 1000L);
		scoreTransferredTotal += (scoreTransferred_100s * 100L);
		scoreTransferredTotal += (scoreTransferred_10s * 10L);
		scoreTransferredTotal += scoreTransferred_1s;
    }

    /// <summary>
    /// Sets the seconds that TIME_10s and TIME_1s display, and that TIME_COUNT_UP counts down on a
    /// LEFT_ARROW.
    /// </summary>
    public void receiveTimeRemaining(int pSecs)
    {
        totalSecondsRemainingOnLevel = pSecs;
    }


    /// <summary>
    /// The getters expose the LEFT_ARROW's running results so they can be passed on to the other
    /// elements through the receive methods.
    /// </summary>
    public int getTransferDigit8()
    {
        return scoreTransferred_10000000s;
    }

    public int getTransferDigit7()
    {
        return scoreTransferred_1000000s;
    }

    public int getTransferDigit6()
    {
        return scoreTransferred_100000s;
    }

    public int getTransferDigit5()
    {
        return scoreTransferred_10000s;
    }

    public int getTransferDigit4()
    {
        return scoreTransferred_1000s;
    }

    public int getTransferDigit3()
    {
        return scoreTransferred_100s;
    }

    public int getTransferDigit2()
    {
        return scoreTransferred_10s;
    }

    public int getTransferDigit1()
    {
        return scoreTransferred_1s;
    }

    public long getTransferScoreTotal()
    {
        return scoreTransferredTotal;
    }

    public float getGem1Scale()
    {
        return gem1Scale;
    }

    public float getGem2Scale()
    {
        return gem2Scale;
    }

    public float getGem3Scale()
    {
        return gem3Scale;
    }

    public float getTrophyScale()
    {
        return trophyScale;
    }

    public float getGem1Alpha()
    {
        return gem1Alpha;
    }

    public float getGem2Alpha()
    {
        return gem2Alpha;
    }

    public float getGem3Alpha()
    {
        return gem3Alpha;
    }

    public float getTrophyAlpha()
    {
        return trophyAlpha;
    }

    public int getSecsRemaining()
    {
        return totalSecondsRemainingOnLevel;
    }

    public bool isIconActivated()
    {
        return elementOnScreen;
    }

    /// <summary>
    /// Returns -1 whenever the element is inactive, whatever currentStage holds.
    /// </summary>
    public int GetCurrentStage()
    {
        if (isIconActivated())
        {
            return currentStage;
        }
        return -1;
    }

    public bool isDisappearing()
    {
        if (isIconActivated() && GetCurrentStage() == (int)STAGES.DISAPPEAR)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// COMPLETED is reached when DISAPPEAR's 0.5 s runs out. The element stays active and at that
    /// stage until deactivateIcon is called.
    /// </summary>
    public bool isDisappearComplete()
    {
        if (isIconActivated() && GetCurrentStage() == (int)STAGES.COMPLETED)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Stores the selection. For the highlight during AWAIT_INPUT, it also sets every X keyframe to
    /// 0, whatever pSel is.
    /// </summary>
    public void setCurrentSelection(int pSel)
    {
        currentIconSelection = pSel;
        if (currentStage == (int)STAGES.AWAIT_INPUT && iconType == (int)ICON_TYPE.ICON_HIGHLIT)
        {
            float newX = 0;
            for (int i = 0; i < iconStageXP.Length; i++)
            {
                iconStageXP[i] = newX;
            }
        }
    }

    /// <summary>
    /// Returns an index into AvailableImages for the current role. For arrows and collected gems it
    /// also advances the animation frame as a side effect, so each extra call per frame speeds
    /// those animations. Types with no branch, such as ICON_INTRO_REMOVED, fall through to index 0.
    /// </summary>
    public int workOutRenderImage()
    {
        if (iconType == (int)ICON_TYPE.LEFT_ARROW || iconType == (int)ICON_TYPE.RIGHT_ARROW)
        {
            timerForInternalAnimStep += Time.deltaTime;
            if (timerForInternalAnimStep >= ARROW_ANIM_STEP_TIME)
            {
                // Subtracting the step instead of zeroing keeps the leftover time. At most one
                // frame advances per call, even after a long frame.
                timerForInternalAnimStep -= ARROW_ANIM_STEP_TIME;
                animFrameWithinType++;
                if (animFrameWithinType >= LEFT_ARROW_FRAMES.Length)
                {
                    animFrameWithinType = 0;
                }
            }

            if (iconType == (int)ICON_TYPE.LEFT_ARROW)
            {
                return LEFT_ARROW_FRAMES[animFrameWithinType];
            }
            if (iconType == (int)ICON_TYPE.RIGHT_ARROW)
            {
                return RIGHT_ARROW_FRAMES[animFrameWithinType];
            }
        }
        else {

            if (iconType == (int)ICON_TYPE.SCORE_10000000s)
            {
                return NUMBER_FRAMES[scoreTransferred_10000000s];
            }
            if (iconType == (int)ICON_TYPE.SCORE_1000000s)
            {
                return NUMBER_FRAMES[scoreTransferred_1000000s];
            }
            if (iconType == (int)ICON_TYPE.SCORE_100000s)
            {
                return NUMBER_FRAMES[scoreTransferred_100000s];
            }

            if (iconType == (int)ICON_TYPE.SCORE_10000s)
            {
                return NUMBER_FRAMES[scoreTransferred_10000s];
            }
            if (iconType == (int)ICON_TYPE.SCORE_1000s)
            {
                return NUMBER_FRAMES[scoreTransferred_1000s];
            }
            if (iconType == (int)ICON_TYPE.SCORE_100s)
            {
                return NUMBER_FRAMES[scoreTransferred_100s];
            }

            if (iconType == (int)ICON_TYPE.SCORE_10s)
            {
                return NUMBER_FRAMES[scoreTransferred_10s];
            }
            if (iconType == (int)ICON_TYPE.SCORE_1s)
            {
                return NUMBER_FRAMES[scoreTransferred_1s];
            }

            if (iconType == (int)ICON_TYPE.FIRST_GEM
                || iconType == (int)ICON_TYPE.SECOND_GEM
                || iconType == (int)ICON_TYPE.THIRD_GEM)
            {
                // gemAsType is 0, 1 or 2, and totalGems is how many gems must be collected for
                // this one to show filled. Example: SECOND_GEM with 1 gem collected shows the
                // outline, frame 0.
                int gemAsType = iconType - (int)ICON_TYPE.FIRST_GEM;

                int totalGems = gemAsType + 1;
                if (numGemsCollectedOnLevel >= (totalGems))
                {
                    timerForInternalAnimStep += Time.deltaTime;
                    if (timerForInternalAnimStep >= GEM_ANIM_STEP_TIME)
                    {
                        timerForInternalAnimStep -= GEM_ANIM_STEP_TIME;
                        animFrameWithinType++;
                        if (animFrameWithinType >= GEM_FRAMES.Length)
                        {
                            // Wraps to 1 rather than 0 so a collected gem loops its filled frames
                            // and never flashes the outline.
                            animFrameWithinType = 1;
                        }
                    }
                }
                else {
                    // Uncollected gems stay on the outline frame.
                    animFrameWithinType = 0;
                }
                return GEM_FRAMES[animFrameWithinType];
            }

            if (iconType == (int)ICON_TYPE.TROPHY)
            {
                // Uses the gem count itself as the index: 3 gems gives gold, 1 gives bronze.
                return TROPHY_FRAMES[numGemsCollectedOnLevel];
            }

            if (iconType == (int)ICON_TYPE.CLOCK)
            {
                return CLOCK_FRAMES[0];
            }

            if (iconType == (int)ICON_TYPE.TIME_10s)
            {
                // Integer division and clamping keep the index in 0..9. Example: 125 seconds gives
                // 12, which clamps to 9; -7 gives 0 because C# division truncates toward zero.
                int digit = totalSecondsRemainingOnLevel / 10;
                if (digit < 0)
                {
                    digit = 0;
                }
                if (digit > 9)
                {
                    digit = 9;
                }
                return NUMBER_FRAMES[digit];
            }
            if (iconType == (int)ICON_TYPE.TIME_1s)
            {
                // The ones digit of the seconds. A negative count gives a negative remainder (-7 %
                // 10 is -7), which the check below clamps to 0.
                int digit = totalSecondsRemainingOnLevel % 10;
                if (digit < 0)
                {
                    digit = 0;
                }
                if (digit > 9)
                {
                    digit = 9;
                }
                return NUMBER_FRAMES[digit];
            }



            if (iconType == (int)ICON_TYPE.ICON_NEXTLEV || iconType == (int)ICON_TYPE.ICON_HIGHLIT)
            {
                // realVal is 0 for the button and 1 for the highlight.
                int realVal = iconType - (int)ICON_TYPE.ICON_NEXTLEV;
                return ICON_FRAMES[realVal];
            }

            if (iconType == (int)ICON_TYPE.NOTIFY_HI)
            {
                return HI_FRAMES[0];
            }

            if (iconType == (int)ICON_TYPE.NOTIFY_SC)
            {
                return HI_FRAMES[1];
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs every active frame, called from the end of Update. Hidden cases are moved to X -1000
    /// rather than deactivated, so Update keeps running for them.
    /// </summary>
    public void setRenderDetails()
    {
        Transform myTrans = gameObject.GetComponent<Transform>();
        bool showHigh = true;
        // Keyframe Y values are relative to the camera, so the camera's Y is added when a
        // CameraPlacement instance exists.
        float realY = curYp;
        if(CameraPlacement.Instance != null)
        {
            realY = realY + CameraPlacement.Instance.getCameraYPos();
        }

		bool doneRender = false;
        if (iconType < 0)
        {
            myTrans.position = new Vector3(-1000.0f, realY, myTrans.position.z);
			doneRender = true;
        }

        // The highlight stays off-screen until AWAIT_INPUT is reached.
        if (iconType == (int)ICON_TYPE.ICON_HIGHLIT && GetCurrentStage() < (int)STAGES.AWAIT_INPUT)
        {
            myTrans.position = new Vector3(-1000.0f, realY, myTrans.position.z);
			doneRender = true;
        }
        // When GetHighScore() is greater than GetCurrentScore(), the notify texts are hidden. The
        // flicker and pulse on the other non-trophy elements are also skipped.
        if (PersistentLocalScript.Instance.GetHighScore() > PersistentLocalScript.Instance.GetCurrentScore())
        {
            showHigh = false;

            if (iconType == (int)ICON_TYPE.NOTIFY_HI || iconType == (int)ICON_TYPE.NOTIFY_SC)
            {
                myTrans.position = new Vector3(-1000.0f, realY, myTrans.position.z);
				doneRender = true;
            }
        }
        if (!doneRender)
        {
            // Elements without the sine bob use the blended X.
            if (!iconNeedsSineWave)
            {
                myTrans.position = new Vector3(curXp, realY, myTrans.position.z);
            }
            else
            {
                // Example: 0.75 s into a 3 s cycle gives 90 degrees, so sin is 1 and X is 2 for
                // NOTIFY_HI. NOTIFY_SC negates it to -2, so the two texts swing in opposite
                // directions while Y still comes from the keyframes.
                sinCurTime += Time.deltaTime;
                if (sinCurTime >= sinTimePerCycle)
                {
                    sinCurTime -= sinTimePerCycle;
                }
                sinAngle = (sinCurTime / sinTimePerCycle) * 360;
                sinAngle = sinAngle * Mathf.PI / 180.0f;
                sinCurVal = Mathf.Sin(sinAngle);
                float newY = sinCurVal * 2;
                if (iconType == (int)ICON_TYPE.NOTIFY_SC)
                {
                    newY = -newY;
                }
                myTrans.position = new Vector3(newY, realY, myTrans.position.z);
            }
            doneRender = true;

            // Only X and Y scale are set; the existing Z scale is kept.
            myTrans.localScale = new Vector3(curScale, curScale, myTrans.localScale.z);

            SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
            // workOutRenderImage runs once here per frame, which sets the pace of the arrow and
            // gem animations.
            sr.sprite = AvailableImages[workOutRenderImage()];

            // Only alpha is taken from the blend. The RGB values carry over from the sprite's
            // current colour, so a tint set on an earlier frame stays until an effect below
            // overwrites it.
            Color tempCol = sr.color;
            tempCol.a = curAlpha;
            sr.color = tempCol;

            // The trophy pulse ignores the high-score check. Brightness is 0.6 plus or minus 0.3,
            // so it ranges 0.3..0.9 on a 1 s cycle.
            if (iconType == (int)ICON_TYPE.TROPHY)
            {
                if (iconNeedsSlowGlow)
                {
                    glowCurTime += Time.deltaTime;
                    if (glowCurTime >= glowTimePerCycle)
                    {
                        glowCurTime -= glowTimePerCycle;
                    }
                    glowAngle = (glowCurTime / glowTimePerCycle) * 360;
                    glowAngle = glowAngle * Mathf.PI / 180.0f;
                    glowCurVal = Mathf.Sin(glowAngle);
                    float addedVal = glowCurVal * 0.3f;
                    addedVal = addedVal + 0.6f;
                    tempCol.r = addedVal;
                    tempCol.g = addedVal;
                    tempCol.b = addedVal;
                    sr.color = tempCol;
                }
            }
            else {
                if (showHigh)
                {

                    if (iconNeedsRGBRandom)
                    {
                        // currentTimeRGBChangeOnOff runs over a 7 s cycle. Before 2 s, every 0.025
                        // s each channel gets a random value from 0.4 to 1. From 2 s to 7 s the
                        // colour is reset to white each frame. Example: at 3 s the digit is white,
                        // and at 7 s the counter drops back to 0.
                        currentTimeRGBChangeOnOff += Time.deltaTime;
                        if (currentTimeRGBChangeOnOff < totalTimeRGBChangeOn)
                        {
                            timeSinceRGBChange += Time.deltaTime;
                            if (timeSinceRGBChange >= timePerRGBChange)
                            {
                                timeSinceRGBChange -= timePerRGBChange;
                                tempCol.r = Random.Range(0.4f, 1);
                                tempCol.g = Random.Range(0.4f, 1);
                                tempCol.b = Random.Range(0.4f, 1);
                                sr.color = tempCol;
                            }
                        }
                        else {
                            tempCol.r = 1;
                            tempCol.g = 1;
                            tempCol.b = 1;
                            sr.color = tempCol;

                            if (currentTimeRGBChangeOnOff >= (totalTimeRGBChangeOn + totalTimeRGBChangeOff))
                            {
                                currentTimeRGBChangeOnOff -= (totalTimeRGBChangeOn + totalTimeRGBChangeOff);
                            }
                        }
                    }

                    // For the notify texts the brightness swings between 0 and 1 around 0.5 on a
                    // 1.5 s cycle.
                    if (iconNeedsSlowGlow)
                    {
                        glowCurTime += Time.deltaTime;
                        if (glowCurTime >= glowTimePerCycle)
                        {
                            glowCurTime -= glowTimePerCycle;
                        }
                        glowAngle = (glowCurTime / glowTimePerCycle) * 360;
                        glowAngle = glowAngle * Mathf.PI / 180.0f;
                        glowCurVal = Mathf.Sin(glowAngle);
                        float addedVal = glowCurVal * 0.5f;
                        addedVal = addedVal + 0.5f;
                        tempCol.r = addedVal;
                        tempCol.g = addedVal;
                        tempCol.b = addedVal;
                        sr.color = tempCol;
                    }
                }
            }

            // The highlight draws in sorting order 0, below everything else at 1.
            if (iconType == (int)ICON_TYPE.ICON_HIGHLIT)
            {
                sr.sortingOrder = 0;
            }
            else {
                sr.sortingOrder = 1;
            }
        }
    }

    /// <summary>
    /// Hit test against a box centred on the blended X and the camera-adjusted Y, sized by the
    /// sprite's bounds times the current scale. Edges count as inside. Example: a 2x1 sprite at
    /// scale 1.5 centred at (0, -3) covers X -1.5..1.5 and Y -3.75..-2.25. Returns false when the
    /// element is inactive or no camera instance exists.
    /// </summary>
    public bool isPointWithinHotspot(float pointXp,float pointYp)
    {
        if (elementOnScreen && CameraPlacement.Instance != null)
        {
            float centreX = curXp;
            float centreY = curYp + CameraPlacement.Instance.getCameraYPos();
            float scale = curScale;
            SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
            float spriteX = sr.sprite.bounds.size.x;
            float spriteY = sr.sprite.bounds.size.y;
            float width = scale * spriteX;
            float height = scale * spriteY;
            float halfWidth = width * 0.5f;
            float halfHeight = height * 0.5f;
            float hs_tp = centreY + halfHeight;
            float hs_bt = centreY - halfHeight;

            float hs_lf = centreX - halfWidth;
            float hs_rt = centreX + halfWidth;

            if (pointXp >= hs_lf && pointXp <= hs_rt && pointYp >= hs_bt && pointYp <= hs_tp)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does nothing while inactive or at COMPLETED, so currentStage never passes 9 and the keyframe
    /// lookups in Update stay in range.
    /// </summary>
    public void moveToNextStage()
    {
        if (isIconActivated() && !isDisappearComplete())
        {
            timeElapsedOnStage = 0;
            currentStage++;
        }
    }

    /// <summary>
    /// The top digit stops at 9 instead of carrying, so the display tops out at 99,999,999.
    /// </summary>
    void add10000000()
    {
        scoreTransferred_10000000s++;
        if (scoreTransferred_10000000s > 9)
        {
            scoreTransferred_10000000s = 9;
        }
    }
    /// <summary>
    /// Each lower place wraps to 0 after 9 and carries one into the next place up, like an
    /// odometer.
    /// </summary>
    void add1000000()
    {
        scoreTransferred_1000000s++;
        if (scoreTransferred_1000000s > 9)
        {
            scoreTransferred_1000000s = 0;
            add10000000();
        }
    }
    void add100000()
    {
        scoreTransferred_100000s++;
        if (scoreTransferred_100000s > 9)
        {
            scoreTransferred_100000s = 0;
            add1000000();
        }
    }
    void add10000()
    {
        scoreTransferred_10000s++;
        if (scoreTransferred_10000s > 9)
        {
            scoreTransferred_10000s = 0;
            add100000();
        }
    }
    void add1000()
    {
        scoreTransferred_1000s++;
        if (scoreTransferred_1000s > 9)
        {
            scoreTransferred_1000s = 0;
            add10000();
        }
    }
    void add100()
    {
        scoreTransferred_100s++;
        if (scoreTransferred_100s > 9)
        {
            scoreTransferred_100s = 0;
            add1000();
        }
    }
    void add10()
    {
        scoreTransferred_10s++;
        if (scoreTransferred_10s > 9)
        {
            scoreTransferred_10s = 0;
            add100();
        }
    }
    void add1()
    {
        scoreTransferred_1s++;
        if (scoreTransferred_1s > 9)
        {
            scoreTransferred_1s = 0;
            add10();
        }
    }

    /// <summary>
    /// Splits the amount greedily from the largest place down and bumps each place once per unit,
    /// with carries handled by the add methods. Example: 1250 calls add1000 once, add100 twice and
    /// add10 five times. Zero or negative amounts change nothing.
    /// </summary>
    void addToTransferredScore(long pVal)
    {
        while (pVal >= 10000000)
        {
            add10000000();
            pVal -= 10000000;
        }
        while (pVal >= 1000000)
        {
            add1000000();
            pVal -= 1000000;
        }
        while (pVal >= 100000)
        {
            add100000();
            pVal -= 100000;
        }
        while (pVal >= 10000)
        {
            add10000();
            pVal -= 10000;
        }
        while (pVal >= 1000)
        {
            add1000();
            pVal -= 1000;
        }
        while (pVal >= 100)
        {
            add100();
            pVal -= 100;
        }
        while (pVal >= 10)
        {
            add10();
            pVal -= 10;
        }
        while (pVal >= 1)
        {
            add1();
            pVal -= 1;
        }
    }

    /// <summary>
    /// Per frame while active: it advances the stage clock, moves timed stages on, and runs the
    /// counting work of the untimed stages. It then blends the keyframes, applies the gem and
    /// trophy overrides, and renders.
    /// </summary>
    void Update()
    {
        if (isIconActivated())
        {
            timeElapsedOnStage += Time.deltaTime;

            float timeForThisState = 0f;
            // The range check leaves timeForThisState at 0 for stages outside the table, which
            // makes them behave as untimed.
            if (currentStage >= 0 && currentStage < TIME_FOR_EACH_STAGE.Length)
            {
                timeForThisState = TIME_FOR_EACH_STAGE[currentStage];
            }

            // Timed stages advance on their own once their duration has passed.
            if (timeForThisState > 0)
            {
                if (timeElapsedOnStage  >= timeForThisState)
                {
                    //bump to next stage;
                    timeElapsedOnStage = 0;
                    moveToNextStage();
                }
            }
            else if (currentStage == (int)STAGES.MAIN_SCORE_TRANSFER)
            {
                // Only the LEFT_ARROW instance drives the score transfer, so the digits count up
                // on that instance alone.
                if (iconType == (int)ICON_TYPE.LEFT_ARROW)
                {
                    // Done when GameControl reports it is transferring but has nothing left to
                    // transfer; the flag is re-latched on every frame this holds.
                    if (GameControl.Instance.getScoreInTransfer() == 0 && GameControl.Instance.isTransferringScore())
                    {
                        scoreTransferDone = true;
                    }
                    else {

				        // Holding any of the four named buttons fills the timer to the step, so a
				        // transfer tick happens every frame instead of every 0.1 s.
				        if(Input.GetButton("Jump") || Input.GetButton ("Fire1") || Input.GetButton ("Fire2") || Input.GetButton ("Fire3"))
				        {
					        timerForDigitTransfer = DIGIT_TRANSFER_STEP_TIME;
				        }

                        timerForDigitTransfer += Time.deltaTime;
                        if (timerForDigitTransfer >= DIGIT_TRANSFER_STEP_TIME)
                        {
                            // The tick pitch rises by 0.01 per tick; for example, the 50th tick
                            // plays at 1.5 + 0.5 = 2.0.
                            timesAroundScoreLoop++;
                            float newPitch = 1.5f;
                            float pitchMod = timesAroundScoreLoop;
                            pitchMod *= 0.01f;
                            newPitch += pitchMod;
                            PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CLOCK_TICK, newPitch);
                            timerForDigitTransfer = 0;
                            long valTransferred = GameControl.Instance.transferSomeScoreDuringLevelDone();
                            
                            // A zero return means nothing moved, so the stage is done. Otherwise
                            // the amount GameControl last moved is added to the digit display.
                            if (valTransferred == 0)
                            {
                                scoreTransferDone = true;
                            }
                            else {
                                long lastValTransferred = GameControl.Instance.getAmountOfScoreLastTransferredDuringLevelDone();
                                addToTransferredScore(lastValTransferred);
                            }
                            
                        }
                    }
                }
            }
            else if (currentStage == (int)STAGES.GEMS_COUNT_UP)
            {
                if (iconType == (int)ICON_TYPE.LEFT_ARROW)
                {
                    // The phase length depends on the phase: 0.35 s for each gem pop, 0.7 s for
                    // the gem-to-trophy swap (phase 3) and 0.525 s for the trophy settle (phase
                    // 4).
                    float modScale = 1.0f;
                    if (gemNumberCountingUp == 3)
                    {
                        modScale = 2.0f;
                    }
                    if (gemNumberCountingUp == 4)
                    {
                        modScale = 1.5f;
                    }

				    // Holding a button fills the timer so the current phase completes on this
				    // frame.
				    if(Input.GetButton("Jump") || Input.GetButton ("Fire1") || Input.GetButton ("Fire2") || Input.GetButton ("Fire3"))
				    {
                        timerForGemCountUp = GEM_POPUP_TIME * modScale;
				    }

                    timerForGemCountUp += Time.deltaTime;
                    if (timerForGemCountUp >= GEM_POPUP_TIME * modScale)
                    {
                        // The pitch rises by 0.1 per tick. Once the tick count passes
                        // GameControl's total of collected gems, a different sound is played.
                        timesAroundGemLoop++;
                        float newPitch = 1.0f;
                        float gemMod = timesAroundGemLoop;
                        gemMod *= 0.10f;
                        newPitch += gemMod;
                        int sndType = (int)PersistentLocalScript.SOUND_FX_ONESHOT.GEM_COLLECT;

                        if (timesAroundGemLoop > GameControl.Instance.getTotalGemsCollected())
                        {
                            sndType = (int)PersistentLocalScript.SOUND_FX_ONESHOT.FRUIT_COLLECT_1;
                        }
                    
                        PersistentLocalScript.Instance.PlayOneShotSound(sndType, newPitch);
                        timerForGemCountUp = 0;
                        // After phase 4 the phase keeps increasing, and each later tick sets the
                        // final values again and re-latches gemAndTrophyDone.
                        gemNumberCountingUp++;
                        if (gemNumberCountingUp > 4)
                        {
                            gem1Scale = 0;
                            gem1Alpha = 0;
                            gem2Scale = 0;
                            gem2Alpha = 0;
                            gem3Scale = 0;
                            gem3Alpha = 0;
                            trophyScale = 1.5f;
                            trophyAlpha = 1.5f;
                            gemAndTrophyDone = true;
                        }
                    }


                    // Phases 0-2 pop the gems in one at a time. Progress is the phase time
                    // fraction shaped by Accelerator's accelerate curve, and it is used for both
                    // scale and alpha. All three gems pop whatever the count collected, because
                    // the gem image already shows the outline for an uncollected one.
                    if (gemNumberCountingUp == 0)
                    {
                        gem1Scale = timerForGemCountUp / (GEM_POPUP_TIME * modScale);
                        gem1Scale = Accelerator.linearValueToCurve(gem1Scale, 0, 1, Accelerator.CURVE_ACCEL);
                        gem1Alpha = gem1Scale;
                        gem2Scale = 0;
                        gem2Alpha = 0;
                        gem3Scale = 0;
                        gem3Alpha = 0;
                        trophyScale = 0;
                        trophyAlpha = 0;
                    }
                    else if (gemNumberCountingUp == 1)
                    {
                        gem1Scale = 1;
                        gem1Alpha = 1;
                        gem2Scale = timerForGemCountUp / (GEM_POPUP_TIME * modScale);
                        gem2Scale = Accelerator.linearValueToCurve(gem2Scale, 0, 1, Accelerator.CURVE_ACCEL);
                        gem2Alpha = gem2Scale;
                        gem3Scale = 0;
                        gem3Alpha = 0;
                        trophyScale = 0;
                        trophyAlpha = 0;
                    }
                    else if (gemNumberCountingUp == 2)
                    {
                        gem1Scale = 1;
                        gem1Alpha = 1;
                        gem2Scale = 1;
                        gem2Alpha = 1;
                        gem3Scale = timerForGemCountUp / (GEM_POPUP_TIME * modScale);
                        gem3Scale = Accelerator.linearValueToCurve(gem3Scale, 0, 1, Accelerator.CURVE_ACCEL);
                        gem3Alpha = gem3Scale;
                        trophyScale = 0;
                        trophyAlpha = 0;
                    }
                    else if (gemNumberCountingUp == 3)
                    {
                        // Phase 3 swaps the gems for the trophy. Example halfway through:
                        // shrinkVal is 0.5, so the gems' base scale is 1.5 with alpha 1 - 1 = 0,
                        // the trophy's base scale is 1.5 and its alpha is 0.5, before the
                        // decelerate curve is applied.
                        float shrinkVal = timerForGemCountUp / (GEM_POPUP_TIME * modScale);
                        if (shrinkVal > 1)
                        {
                            shrinkVal = 1;
                        }
                        // The doubled rate means the gems are fully faded halfway through this
                        // phase.
                        float gemAlphaVal = 1 - (shrinkVal * 2.0f);
                        if (gemAlphaVal < 0)
                        {
                            gemAlphaVal = 0;
                        }

                        gem1Scale = 1 + (shrinkVal * 1.0f);
                        gem1Scale = Accelerator.linearValueToCurve(gem1Scale, 1, 2.0f, Accelerator.CURVE_DECEL);
                        gem1Alpha = gemAlphaVal;
                        gem2Scale = 1 + (shrinkVal * 1.0f);
                        gem2Scale = Accelerator.linearValueToCurve(gem2Scale, 1, 2.0f, Accelerator.CURVE_DECEL);
                        gem2Alpha = gemAlphaVal;
                        gem3Scale = 1 + (shrinkVal * 1.0f);
                        gem3Scale = Accelerator.linearValueToCurve(gem3Scale, 1, 2.0f, Accelerator.CURVE_DECEL);
                        gem3Alpha = gemAlphaVal;
                        trophyScale = shrinkVal * 3.0f;
                        trophyScale = Accelerator.linearValueToCurve(trophyScale, 0, 3.0f, Accelerator.CURVE_DECEL);
                        trophyAlpha = shrinkVal;
                    }
                    else if (gemNumberCountingUp == 4)
                    {
                        // Phase 4 keeps the gems hidden and eases the trophy's scale from 3 down
                        // to 1.5.
                        float shrinkVal = timerForGemCountUp / (GEM_POPUP_TIME * modScale);
                        if (shrinkVal > 1)
                        {
                            shrinkVal = 1;
                        }
                        gem1Scale = 0.0f;
                        gem1Alpha = 0.0f;
                        gem2Scale = 0.0f;
                        gem2Alpha = 0.0f;
                        gem3Scale = 0.0f;
                        gem3Alpha = 0.0f;
                        trophyScale = 3.0f - (shrinkVal * 1.5f);
                        trophyScale = Accelerator.linearValueToCurve(trophyScale, 3f, 1.5f, Accelerator.CURVE_ACCDEC);
                        trophyAlpha = 1.0f;
                    }
                }
            }
            else if (currentStage == (int)STAGES.TIME_COUNT_UP)
            {
			    // The button check runs on every instance, but only the LEFT_ARROW's timer drives
			    // the conversion below.
			    if(Input.GetButton("Jump") || Input.GetButton ("Fire1") || Input.GetButton ("Fire2") || Input.GetButton ("Fire3"))
			    {
				    timerForDigitTransfer = DIGIT_TRANSFER_STEP_TIME * 0.75f;
			    }

                if (iconType == (int)ICON_TYPE.LEFT_ARROW)
                {
                    timerForDigitTransfer += Time.deltaTime;
                    if (timerForDigitTransfer >= (DIGIT_TRANSFER_STEP_TIME * 0.75f))
                    {
                        // Each 0.075 s tick turns one second into 100 points, both on the digit
                        // display and in GameControl's final score. Example: 30 seconds take 30
                        // ticks (about 2.25 s) and add 3000. The pitch rises by 0.02 per tick.
                        timesAroundTimeLoop++;
                        float newPitch = 1.5f;
                        float timeMod = timesAroundTimeLoop;
                        timeMod *= 0.02f;
                        newPitch += timeMod;
                        PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.CLOCK_TICK, newPitch);
                        timerForDigitTransfer = 0;

                        // Once the seconds reach 0 the done flag is re-latched on every tick until
                        // the stage changes.
                        if (totalSecondsRemainingOnLevel <= 0)
                        {
                            timeTransferDone = true;
                        }
                        else
                        {
                            totalSecondsRemainingOnLevel--;
                            addToTransferredScore(POINTS_PER_SEC_REMAINING);
                            GameControl.Instance.addToFinalScoreForLevel(POINTS_PER_SEC_REMAINING);
                        }
                    }
                }
            }

            //define cur positions based on cur stage
            float stageStartXp = iconStageXP[currentStage];
            // For untimed stages, start and end are the same keyframe and position stays 0, so the
            // element holds still.
            float stageEndXp = iconStageXP[currentStage];
            float stageStartYp = iconStageYP[currentStage];
            float stageEndYp = iconStageYP[currentStage];
            float stageStartScale = iconStageScale[currentStage];
            float stageEndScale = iconStageScale[currentStage];
            float stageStartAlpha = iconStageAlpha[currentStage];
            float stageEndAlpha = iconStageAlpha[currentStage];
            float position = 0;

            int nextStage = currentStage + 1;
            // Timed stages blend linearly toward the next stage's keyframe. Example: a left arrow
            // 0.375 s into APPEAR has position 0.5, giving Y 1.5, scale 0.5 and alpha 0.5. At
            // COMPLETED there is no next entry and the duration is 0, so this branch is skipped.
            if (timeForThisState > 0 && nextStage < iconStageXP.Length)
            {
                stageStartXp = iconStageXP[currentStage];
                stageEndXp = iconStageXP[nextStage];
                stageStartYp = iconStageYP[currentStage];
                stageEndYp = iconStageYP[nextStage];
                stageStartScale = iconStageScale[currentStage];
                stageEndScale = iconStageScale[nextStage];
                stageStartAlpha = iconStageAlpha[currentStage];
                stageEndAlpha = iconStageAlpha[nextStage];

                if (TIME_FOR_EACH_STAGE[currentStage] > 0) //Time Elapsed
                {
                    // Position is capped at 1 so a long frame cannot overshoot the target keyframe
                    // before the stage changes.
                    position = timeElapsedOnStage / TIME_FOR_EACH_STAGE[currentStage];
                    if (position > 1)
                    {
                        position = 1;
                    }
                }
            }

            curXp = stageStartXp + ((stageEndXp - stageStartXp) * position);
            curYp = stageStartYp + ((stageEndYp - stageStartYp) * position);
            curScale = stageStartScale + ((stageEndScale - stageStartScale) * position);
            curAlpha = stageStartAlpha + ((stageEndAlpha - stageStartAlpha) * position);

            // Gem elements always take scale and alpha from the received gem values, so their
            // keyframe scale and alpha only act as defaults.
            if (iconType == (int)ICON_TYPE.FIRST_GEM)
            {
                curScale = gem1Scale;
                curAlpha = gem1Alpha;
            }

            if (iconType == (int)ICON_TYPE.SECOND_GEM)
            {
                curScale = gem2Scale;
                curAlpha = gem2Alpha;
            }

            if (iconType == (int)ICON_TYPE.THIRD_GEM)
            {
                curScale = gem3Scale;
                curAlpha = gem3Alpha;
            }

            // The trophy follows the received values only until DISAPPEAR; after that its own
            // keyframes (1.5 to 0) shrink it away.
            if (iconType == (int)ICON_TYPE.TROPHY && currentStage < (int)STAGES.DISAPPEAR)
            {
                curScale = trophyScale;
                curAlpha = trophyAlpha;
            }

            // Rendering comes last, so placement, sprite choice and effects all use the values
            // computed this frame.
            setRenderDetails();
        }
    }
}
