/*
 * Drives one sprite button of rider, music on/off, flag or exit kind, with twelve flag kinds.
 * setType places the button at stage 0, startAnimating tweens x, y, scale, rotation and alpha
 * toward another stage, and Update advances the tween and calls SetTransform each frame. The x and
 * scale tweens produce base values, and SetTransform derives the drawn actual values from them.
 * For flags, it replaces those values with a row layout built from the selected flag index and
 * whether the cursor is on this row. Callers pass that row state through selectButton and
 * deselectButton, and isPointWithinHotspot tests against the actual values, so hits match what is
 * drawn.
 */
using UnityEngine;

public class SettingsButtonScript : MonoBehaviour
{
    /// <summary>
    /// MAX counts 17 real kinds. The flags form the contiguous range FLAG_BRASIL to FLAG_ARAB (12
    /// kinds), and SetTransform relies on that order to get a flag's position in the row.
    /// </summary>
    public enum BUTTON_TYPES
    {
        RIDER_MALE,
        RIDER_FEMALE,
        MUSIC_ON,
        MUSIC_OFF,
        FLAG_BRASIL,
        FLAG_CHINA,
        FLAG_FRANCE,
        FLAG_GERMANY,
        FLAG_ITALY,
        FLAG_JAPAN,
        FLAG_PORTUGAL,
        FLAG_RUSSIA,
        FLAG_SPAIN,
        FLAG_UK,
        FLAG_US,
        FLAG_ARAB,
        EXIT,
        MAX
    }

    /// <summary>
    /// Two frames per kind, at buttonType*2 plus one when selected; exit uses 32 and 33, so at
    /// least 34 entries are needed.
    /// </summary>
    public Sprite[] availableFrames;

    private int buttonType;
    private bool buttonSelected;
    /// <summary>
    /// Index within the flag row of the chosen flag. Together with cursorOnThisRow, it is set only
    /// by setType and by select/deselect, and drives flag layout and dimming.
    /// </summary>
    private int flagNumSelected;
    private bool cursorOnThisRow;
    /// <summary>
    /// Scale multipliers for non-flag, non-exit buttons: 1.2 when the cursor is on their row and
    /// 0.8 otherwise.
    /// </summary>
    private static float FOCUSED_NORMAL_ROW_SCALE_FACTOR = 1.2f;
    private static float UNFOCUSED_NORMAL_ROW_SCALE_FACTOR = 0.8f;
    private static float FOCUSED_FLAG_ROW_SCALE_FACTOR_DESEL = 0.5f;
    private static float FOCUSED_FLAG_ROW_SCALE_FACTOR_SEL = 1.2f;
    private static float UNFOCUSED_FLAG_ROW_SCALE_FACTOR_DESEL = 0.35f;
    /// <summary>
    /// SetTransform reads this as the RGB tint for buttons on rows without the cursor, not as a
    /// scale.
    /// </summary>
    private static float UNFOCUSED_FLAG_ROW_SCALE_FACTOR_SEL = 0.8f;

    // transform preset things in system of scale
    private float xpFrom;
    private float xpTo;
    /// <summary>
    /// baseXpCur and baseScaleCur are the tweened values. actualXpCur and actualScaleCur are what
    /// SetTransform draws after the row and flag adjustments.
    /// </summary>
    private float baseXpCur;
    private float actualXpCur;
    private int xpAccelType;

    private float ypFrom;
    private float ypTo;
    private float ypCur;
    private int ypAccelType;

    private float scaleFrom;
    private float scaleTo;
    private float baseScaleCur;
    private float actualScaleCur;
    private int scaleAccelType;

    private float rotateFrom;
    private float rotateTo;
    private float rotateCur;
    private int rotateAccelType;

    private float alphaFrom;
    private float alphaTo;
    private float alphaCur;
    private int alphaAccelType;

    /// <summary>
    /// Stage tables for exit, rider, music and flag, each seven rows of six floats passed to the
    /// IntroControlScript helpers. All twelve flags share one table, but SetTransform replaces
    /// their stage x and scale with the row layout.
    /// </summary>
    private static float[] EXIT_TRANSFORM_DATA_VP = new float[] {-1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -0.75f,-0.75f,0.125f,0.15f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    private static float[] RIDER_MALE_TRANSFORM_DATA_VP = new float[] {-0.5f,-1.2f,0.0f,0.0f,180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -0.1f,-0.5f,0.15f,0.15f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    private static float[] RIDER_FEMALE_TRANSFORM_DATA_VP = new float[] {0.5f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.1f,-0.5f,0.15f,0.15f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    private static float[] MUSIC_ON_TRANSFORM_DATA_VP = new float[] {-1.0f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -0.1f,-0.15f,0.15f,0.15f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    private static float[] MUSIC_OFF_TRANSFORM_DATA_VP = new float[] {1.0f,-1.2f,0.0f,0.0f,180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.1f,-0.15f,0.15f,0.15f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    private static float[] FLAG_TRANSFORM_DATA_VP = new float[] {0.0f,1.2f,0.0f,0.0f,0.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,0.35f,0.15f,0.175f,0.0f,1.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    // current anim state
    private int currentPresetNum;
    private bool animationInProgress;
    private int presetAnimatingTo;
    private float timeElapsedOnAnim;
    private float totalTimeForAnim;

    private float rawSpriteWid;
    private float rawSpriteHgt;

    
    private float currentFocusRowScaleFac;

    /// <summary>
    /// Returns 17.
    /// </summary>
    public static int GET_TOTAL_BUTTONS()
    {
        return ((int)(BUTTON_TYPES.MAX));
    }

    void Awake()
    {
    }

    /// <summary>
    /// Anything other than exit, rider or music, including MAX or out-of-range values, gets the
    /// flag table.
    /// </summary>
    private float[] GetPresetArray()
    {
        if (buttonType == ((int)(BUTTON_TYPES.EXIT)))
        {
            return EXIT_TRANSFORM_DATA_VP;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.RIDER_MALE)))
        {
            return RIDER_MALE_TRANSFORM_DATA_VP;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.RIDER_FEMALE)))
        {
            return RIDER_FEMALE_TRANSFORM_DATA_VP;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.MUSIC_ON)))
        {
            return MUSIC_ON_TRANSFORM_DATA_VP;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.MUSIC_OFF)))
        {
            return MUSIC_OFF_TRANSFORM_DATA_VP;
        }
        else // all flags
        {
            return FLAG_TRANSFORM_DATA_VP;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Parks the button off-screen at zero scale; from the first Update on, SetTransform places
        // it from the fields instead.
        Transform ourTransform = this.GetComponent<Transform>();
        ourTransform.position = new Vector3(-1000.0f, -1000.0f, ourTransform.position.z);
        ourTransform.localScale = new Vector3(0, 0, ourTransform.localScale.z);
    }

    /// <summary>
    /// Example: FLAG_FRANCE (6) selected gives 13, and EXIT (16) unselected gives 32.
    /// </summary>
    private int getImageNum()
    {
        int retVal = 0;

        int isSelectedOffset = 0;
        if (buttonSelected)
        {
            isSelectedOffset = 1;
        }

        retVal = (this.buttonType * 2) + isSelectedOffset;
        return retVal;
    }

    /// <summary>
    /// Resets to unselected, off the cursor row, at stage 0 with no motion pending; flagNumSelected
    /// keeps its previous value.
    /// </summary>
    public void setType(int pButtonType)
    {
        this.buttonType = pButtonType;
        this.buttonSelected = false;
        this.cursorOnThisRow = false;

        SpriteRenderer rend = this.GetComponent<SpriteRenderer>();
        // The raw size comes from the unselected frame. calcFlagScale divides by rawSpriteWid, so
        // a zero-width sprite would give an infinite flag scale.
        rend.sprite = availableFrames[this.getImageNum()];
        rawSpriteWid = rend.sprite.bounds.size.x;
        rawSpriteHgt = rend.sprite.bounds.size.y;

        this.currentPresetNum = 0;

        xpFrom = IntroControlScript.GetActualTranslateXForStage(currentPresetNum, GetPresetArray());
        xpTo = xpFrom;
        baseXpCur = xpFrom;
        actualXpCur = xpFrom;
        xpAccelType = Accelerator.CURVE_LINEAR;

        ypFrom = IntroControlScript.GetActualTranslateYForStage(currentPresetNum, GetPresetArray());
        ypTo = ypFrom;
        ypCur = ypFrom;
        ypAccelType = Accelerator.CURVE_LINEAR;

        scaleFrom = IntroControlScript.GetActualScaleForStage(currentPresetNum, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
        scaleTo = scaleFrom;
        baseScaleCur = scaleFrom;
        actualScaleCur = scaleFrom;
        scaleAccelType = Accelerator.CURVE_LINEAR;

        rotateFrom = IntroControlScript.GetRotationForStage(currentPresetNum, GetPresetArray());
        rotateTo = rotateFrom;
        rotateCur = rotateFrom;
        rotateAccelType = Accelerator.CURVE_LINEAR;

        alphaFrom = IntroControlScript.GetAlphaForStage(currentPresetNum, GetPresetArray());
        alphaTo = alphaFrom;
        alphaCur = alphaFrom;
        alphaAccelType = Accelerator.CURVE_LINEAR;

        this.animationInProgress = false;
        this.presetAnimatingTo = this.currentPresetNum;
        this.timeElapsedOnAnim = 0.0f;
        this.totalTimeForAnim = 1.0f;

        this.SetTransform();
    }

    public bool IsAnimating()
    {
        return this.animationInProgress;
    }

    public int GetCurrentAnimStage()
    {
        return this.currentPresetNum;
    }

    public int GetTargetAnimStage()
    {
        return this.presetAnimatingTo;
    }

    public void startAnimating(int pToStage, float pTimeToTake)
    {
        // Ignored when pToStage is already the target. x and scale start from the base values
        // rather than the actual ones, so row-focus factors and the flag layout never feed back
        // into the tween.
        if (this.GetTargetAnimStage() != pToStage)
        {
            // set up values for anim
            xpFrom = baseXpCur;
            xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, GetPresetArray());
            xpAccelType = Accelerator.CURVE_DECEL;

            ypFrom = ypCur;
            ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, GetPresetArray());
            ypAccelType = Accelerator.CURVE_DECEL;

            scaleFrom = baseScaleCur;
            scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
            scaleAccelType = Accelerator.CURVE_DECEL;

            rotateFrom = rotateCur;
            rotateTo = IntroControlScript.GetRotationForStage(pToStage, GetPresetArray());
            rotateAccelType = Accelerator.CURVE_ACCDEC;

            alphaFrom = alphaCur;
            alphaTo = IntroControlScript.GetAlphaForStage(pToStage, GetPresetArray());
            alphaAccelType = Accelerator.CURVE_LINEAR;

            // start it
            this.animationInProgress = true;
            this.presetAnimatingTo = pToStage;
            this.timeElapsedOnAnim = 0.0f;
            // A pTimeToTake of zero or less finishes on the next Update, before any division.
            this.totalTimeForAnim = pTimeToTake;
        }
    }

    /// <summary>
    /// Uses the actual x and scale, so a flag's box follows the row layout and grows when that flag
    /// is the selected one. Edges count as inside and rotation is ignored. Returns false when
    /// CameraPlacement.Instance is null.
    /// </summary>
    public bool isPointWithinHotspot(float pointXp, float pointYp)
    {
        if (CameraPlacement.Instance != null)
        {
            float xp = this.actualXpCur;
            float yp = this.ypCur;

            float scale = this.actualScaleCur;
            float width = scale * this.rawSpriteWid;
            float height = scale * this.rawSpriteHgt;

            float halfWidth = width * 0.5f;
            float halfHeight = height * 0.5f;

            float topEdge = yp + halfHeight;
            float bottomEdge = yp - halfHeight;
            float leftEdge = xp - halfWidth;
            float rightEdge = xp + halfWidth;

            if ((pointXp >= leftEdge) && (pointXp <= rightEdge) && (pointYp >= bottomEdge) && (pointYp <= topEdge))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// selectButton and deselectButton differ only in buttonSelected, which affects nothing but the
    /// frame choice. The row state and the selected flag index are stored either way.
    /// </summary>
    public void selectButton(bool pCursorOnThisRow, int pFlagNumSelected)
    {
        this.buttonSelected = true;

        this.cursorOnThisRow = pCursorOnThisRow;
        this.flagNumSelected = pFlagNumSelected;
    }

    public void deselectButton(bool pCursorOnThisRow, int pFlagNumSelected)
    {
        this.buttonSelected = false;

        this.cursorOnThisRow = pCursorOnThisRow;
        this.flagNumSelected = pFlagNumSelected;
    }

    /// <summary>
    /// Lays the row out across a fraction of the visible width (0.6 with the cursor on the row, 0.5
    /// otherwise), split into 13 flag widths, starting from the row's left end. Example: if the row
    /// is 13 units wide, a flag is 1 unit wide and the start is -6.5.
    /// </summary>
    private float calcFlagXP(int pBtnNumWithinRow, int pSelectedNumWithinRow, bool pRowFocused)
    {
        float vpWid = CameraPlacement.Instance.getViewVisibleWidthUnits();

        float desiredTotalRowWidth;
        if (pRowFocused)
        {
            desiredTotalRowWidth = vpWid * 0.6f;
        }
        else
        {
            desiredTotalRowWidth = vpWid * 0.5f;
        }

        float flagWidth = desiredTotalRowWidth / 13.0f;
        float firstFlagXp = -desiredTotalRowWidth * 0.5f;
        // A selected index of 0 shifts the first flag a full width right instead of half a width.
        // This is checked before the clamp below, so a negative index takes the half-width branch.
        if (pSelectedNumWithinRow == 0)
        {
            firstFlagXp += flagWidth;
        }
        else
        {
            firstFlagXp += flagWidth * 0.5f;
        }

        // Clamps to 0..11, the twelve flag positions.
        if (pBtnNumWithinRow < 0)
        {
            pBtnNumWithinRow = 0;
        }
        else if (pBtnNumWithinRow > 11)
        {
            pBtnNumWithinRow = 11;
        }

        if (pSelectedNumWithinRow < 0)
        {
            pSelectedNumWithinRow = 0;
        }
        else if (pSelectedNumWithinRow > 11)
        {
            pSelectedNumWithinRow = 11;
        }

        // Steps right once per earlier flag. The steps after flag sel-1 and after flag sel are 1.5
        // widths, opening extra space on both sides of the selected flag. Example with width 1:
        // selected 2, button 4 gives -6.5+0.5 plus 1+1.5+1.5+1 = -1.
        for (int i = 0; i < pBtnNumWithinRow; i++)
        {
            if ((i == pSelectedNumWithinRow) || (i == (pSelectedNumWithinRow - 1)))
            {
                firstFlagXp += (flagWidth * 1.5f);
            }
            else
            {
                firstFlagXp += flagWidth;
            }
        }

        return firstFlagXp;
    }

    /// <summary>
    /// Sizes each flag to 0.9 of a thirteenth of the row width. Focused rows use 0.7 of the view
    /// width here, against 0.6 in calcFlagXP. Example: a 13-unit row and raw width 2 give 0.9/2 =
    /// 0.45. There is no clamp, so the doubling only applies when the raw indices match.
    /// </summary>
    private float calcFlagScale(int pBtnNumWithinRow, int pSelectedNumWithinRow, bool pRowFocused)
    {
        float vpWid = CameraPlacement.Instance.getViewVisibleWidthUnits();

        float desiredTotalRowWidth;
        if (pRowFocused)
        {
            desiredTotalRowWidth = vpWid * 0.7f;
        }
        else
        {
            desiredTotalRowWidth = vpWid * 0.5f;
        }

        float flagWidth = desiredTotalRowWidth / 13.0f;
        flagWidth *= 0.9f;

        float flagScale = flagWidth / this.rawSpriteWid;

        if (pBtnNumWithinRow == pSelectedNumWithinRow)
        {
            flagScale *= 2.0f;
        }

        return flagScale;
    }

    /// <summary>
    /// Derives the drawn x and scale, then writes position, rotation, scale, tint, alpha and frame.
    /// y, rotation and alpha always come straight from the tween.
    /// </summary>
    private void SetTransform()
    {
        Transform ourTransform = this.GetComponent<Transform>();

        float ourY = ypCur;
        float msk = 1.0f;
        // Relies on the flag kinds being contiguous, which makes flagNum run from 0 to 11.
        if ((this.buttonType >= ((int)(BUTTON_TYPES.FLAG_BRASIL))) && (this.buttonType <= ((int)(BUTTON_TYPES.FLAG_ARAB))))
        {
            // it's a flag - go to the flag thing for setting it up
            int flagNum = (this.buttonType - ((int)(BUTTON_TYPES.FLAG_BRASIL)));
            // Flags ignore the tweened base x and scale entirely and take both from the row
            // layout.
            this.actualXpCur = calcFlagXP(flagNum, this.flagNumSelected, cursorOnThisRow);
            this.actualScaleCur = calcFlagScale(flagNum, this.flagNumSelected, cursorOnThisRow);

            // Flags on a row without the cursor are tinted to 0.8 RGB; otherwise msk stays 1.0.
            if (!cursorOnThisRow)
            {
                msk = UNFOCUSED_FLAG_ROW_SCALE_FACTOR_SEL; // use it as the fade of the unpicked rows
            }
        }
        else
        {
            this.actualXpCur = this.baseXpCur;
            this.actualScaleCur = this.baseScaleCur;

            // Exit keeps its base x and scale and full brightness whatever the row state.
            if (this.buttonType == ((int)(BUTTON_TYPES.EXIT)))
            {
                // nothing for the exit button
            }
            else
            {
                // Example: a base scale of 0.15 is drawn at 0.18 with the cursor on the row and at
                // 0.12 without it, along with the 0.8 tint.
                if (cursorOnThisRow)
                {
                    this.actualScaleCur *= FOCUSED_NORMAL_ROW_SCALE_FACTOR;
                }
                else
                {
                    this.actualScaleCur *= UNFOCUSED_NORMAL_ROW_SCALE_FACTOR;
                }

                if (!cursorOnThisRow)
                {
                    msk = UNFOCUSED_FLAG_ROW_SCALE_FACTOR_SEL; // use it as the fade of the unpicked rows
                }
            }
        }

        ourTransform.position = new Vector3(this.actualXpCur, ourY, ourTransform.position.z);
        ourTransform.localRotation = Quaternion.Euler(0.0f, 0.0f, rotateCur);
        ourTransform.localScale = new Vector3(this.actualScaleCur, this.actualScaleCur, ourTransform.localScale.z);

        SpriteRenderer rend = this.GetComponent<SpriteRenderer>();

        Color tempCol = rend.color;
        tempCol.a = this.alphaCur;
        // RGB is overwritten from msk on every call, so any other tint on the renderer is replaced
        // each frame.
        tempCol.r = msk;
        tempCol.g = msk;
        tempCol.b = msk;

        rend.color = tempCol;

        rend.sprite = availableFrames[this.getImageNum()];
    }

    // Update is called once per frame
    void Update()
    {
        if (this.IsAnimating())
        {
            // figure out anim value
            this.timeElapsedOnAnim += Time.deltaTime;
            // On finishing, the base and direct channels snap to their targets and From is set to
            // match, so the next startAnimating starts from rest.
            if (this.timeElapsedOnAnim >= this.totalTimeForAnim)
            {
                this.animationInProgress = false;
                this.currentPresetNum = this.presetAnimatingTo;
                this.timeElapsedOnAnim = 0.0f;

                this.baseXpCur = this.xpTo;
                this.xpFrom = this.xpTo;

                this.ypCur = this.ypTo;
                this.ypFrom = this.ypTo;

                this.baseScaleCur = this.scaleTo;
                this.scaleFrom = this.scaleTo;

                this.rotateCur = this.rotateTo;
                this.rotateFrom = this.rotateTo;

                this.alphaCur = this.alphaTo;
                this.alphaFrom = this.alphaTo;
            }
            else
            {
                // The linear fraction of elapsed time is applied to each channel and then reshaped
                // by Accelerator.linearValueToCurve with that channel's curve id.
                float linearVal = this.timeElapsedOnAnim / this.totalTimeForAnim;

                this.baseXpCur = this.xpFrom + ((this.xpTo - this.xpFrom) * linearVal);
                this.ypCur = this.ypFrom + ((this.ypTo - this.ypFrom) * linearVal);
                this.baseScaleCur = this.scaleFrom + ((this.scaleTo - this.scaleFrom) * linearVal);
                this.rotateCur = this.rotateFrom + ((this.rotateTo - this.rotateFrom) * linearVal);
                this.alphaCur = this.alphaFrom + ((this.alphaTo - this.alphaFrom) * linearVal);

                this.baseXpCur = Accelerator.linearValueToCurve(this.baseXpCur, this.xpFrom, this.xpTo, this.xpAccelType);
                this.ypCur = Accelerator.linearValueToCurve(this.ypCur, this.ypFrom, this.ypTo, this.ypAccelType);
                this.baseScaleCur = Accelerator.linearValueToCurve(this.baseScaleCur, this.scaleFrom, this.scaleTo, this.scaleAccelType);
                this.rotateCur = Accelerator.linearValueToCurve(this.rotateCur, this.rotateFrom, this.rotateTo, this.rotateAccelType);
                this.alphaCur = Accelerator.linearValueToCurve(this.alphaCur, this.alphaFrom, this.alphaTo, this.alphaAccelType);
            }
        }

        // Runs every frame, so row focus, the selected flag and selection frames update even when
        // no tween is active.
        this.SetTransform();
    }
}
