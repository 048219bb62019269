/*
 * Drives one sprite button, of hyperlink or exit type, through a series of numbered layout stages.
 * setType must run first: it picks the sprite, records the sprite's raw size and places the button
 * at stage 0 with no motion. startAnimating records start and target values for x, y, scale,
 * rotation and alpha, and each Update moves them toward the target over the given time, then snaps
 * to it. SetTransform pushes the current values and the selection frame into the Transform and
 * SpriteRenderer every frame. isPointWithinHotspot tests input points against those same current
 * values.
 */
using UnityEngine;

public class PrivacyButtonScript : MonoBehaviour
{
    /// <summary>
    /// MAX is the count of real kinds, not a button itself; GET_TOTAL_BUTTONS returns it.
    /// </summary>
    public enum BUTTON_TYPES
    {
        HYPERLINK,
  EXIT,
        MAX
    }

    /// <summary>
    /// Indexed by getImageNum, two frames per kind (unselected, then selected): exit uses 0 and 1,
    /// hyperlink uses 2 and 3, so at least four entries are needed.
    /// </summary>
    public Sprite[] availableFrames;

    /// <summary>
    /// Holds a BUTTON_TYPES value as an int and is set only by setType.
    /// </summary>
    private int buttonType;
    private bool buttonSelected;

    // transform preset things in system of scale
    private float xpFrom;
    private float xpTo;
    private float xpCur;
    private int xpAccelType;

    private float ypFrom;
    private float ypTo;
    private float ypCur;
    private int ypAccelType;

    private float scaleFrom;
    private float scaleTo;
    private float scaleCur;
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
    /// Stage data laid out as seven rows of six floats, passed with a stage number to the
    /// IntroControlScript helpers whose results become x, y, scale, rotation and alpha.
    /// </summary>
    private static float[] LINK_TRANSFORM_DATA_VP = new float[] {-1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                0.0f,-0.5f,0.175f,0.175f,0.0f,1.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};

    /// <summary>
    /// Same layout as the link table; the two differ only in their sixth row.
    /// </summary>
    private static float[] EXIT_TRANSFORM_DATA_VP = new float[] {-1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -1.2f,-1.2f,0.0f,0.0f,-180.0f,0.0f,
                -0.75f,-0.75f,0.125f,0.15f,0.0f,1.0f,
                0.0f,2.0f,0.0f,0.0f,-180.0f,0.0f};


    // current anim state
    private int currentPresetNum;
    private bool animationInProgress;
    /// <summary>
    /// Equals currentPresetNum when idle and holds the target stage while animating.
    /// </summary>
    private int presetAnimatingTo;
    private float timeElapsedOnAnim;
    private float totalTimeForAnim;

    /// <summary>
    /// Sprite bounds in local units, captured once in setType from the unselected frame and
    /// multiplied by scale for the hotspot box.
    /// </summary>
    private float rawSpriteWid;
    private float rawSpriteHgt;

    /// <summary>
    /// Returns 2, the number of real button kinds.
    /// </summary>
    public static int GET_TOTAL_BUTTONS()
    {
        return ((int)(BUTTON_TYPES.MAX));
    }

    void Awake()
    {
    }

    /// <summary>
    /// Any type other than HYPERLINK, including out-of-range values, gets the exit table.
    /// </summary>
    private float[] GetPresetArray()
    {
        if (buttonType == ((int)(BUTTON_TYPES.EXIT)))
        {
            return EXIT_TRANSFORM_DATA_VP;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.HYPERLINK)))
        {
            return LINK_TRANSFORM_DATA_VP;
        }
        else
        {
            return EXIT_TRANSFORM_DATA_VP;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Parks the button far off-screen at zero scale. Update calls SetTransform every frame
        // after this, so the fields' values replace this placement, with scale staying zero until
        // setType runs.
        Transform ourTransform = this.GetComponent<Transform>();
        ourTransform.position = new Vector3(-1000.0f, -1000.0f, ourTransform.position.z);
        ourTransform.localScale = new Vector3(0, 0, ourTransform.localScale.z);
    }

    /// <summary>
    /// The index is the kind offset plus one when selected: exit gives 0 or 1, and hyperlink gives
    /// 2 or 3. Any other type falls back to the exit frames.
    /// </summary>
    private int getImageNum()
    {
        int retVal = 0;

        int isSelectedOffset = 0;
        if (buttonSelected)
        {
            isSelectedOffset = 1;
        }

        int buttonTypeOffset = 0;
        if (buttonType == ((int)(BUTTON_TYPES.EXIT)))
        {
            buttonTypeOffset = 0;
        }
        else if (buttonType == ((int)(BUTTON_TYPES.HYPERLINK)))
        {
            buttonTypeOffset = 2;
        }

        retVal = (buttonTypeOffset + isSelectedOffset);

        return retVal;
    }

    /// <summary>
    /// Resets to unselected at stage 0 with From, To and Cur equal, so Update produces no motion
    /// until startAnimating is called. availableFrames must already hold the needed frame, or the
    /// lookup below throws IndexOutOfRangeException.
    /// </summary>
    public void setType(int pButtonType)
    {
        this.buttonType = pButtonType;
        this.buttonSelected = false;

        SpriteRenderer rend = this.GetComponent<SpriteRenderer>();
        rend.sprite = availableFrames[this.getImageNum()];
        rawSpriteWid = rend.sprite.bounds.size.x;
        rawSpriteHgt = rend.sprite.bounds.size.y;

        this.currentPresetNum = 0;

        xpFrom = IntroControlScript.GetActualTranslateXForStage(currentPresetNum, GetPresetArray());
        xpTo = xpFrom;
        xpCur = xpFrom;
        xpAccelType = Accelerator.CURVE_LINEAR;

        ypFrom = IntroControlScript.GetActualTranslateYForStage(currentPresetNum, GetPresetArray());
        ypTo = ypFrom;
        ypCur = ypFrom;
        ypAccelType = Accelerator.CURVE_LINEAR;

        scaleFrom = IntroControlScript.GetActualScaleForStage(currentPresetNum, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
        scaleTo = scaleFrom;
        scaleCur = scaleFrom;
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

    /// <summary>
    /// Ignored when pToStage already equals the target, so repeating a request mid-animation does
    /// not restart it. Otherwise each channel starts from its Cur value, so redirecting
    /// mid-animation continues from the drawn position instead of jumping.
    /// </summary>
    public void startAnimating(int pToStage, float pTimeToTake)
    {
        if (this.GetTargetAnimStage() != pToStage)
        {
            // set up values for anim
            xpFrom = xpCur;
            xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, GetPresetArray());
            xpAccelType = Accelerator.CURVE_DECEL;

            ypFrom = ypCur;
            ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, GetPresetArray());
            ypAccelType = Accelerator.CURVE_DECEL;

            scaleFrom = scaleCur;
            scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
            scaleAccelType = Accelerator.CURVE_ACCEL;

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
            // A pTimeToTake of zero or less finishes on the next Update, because the elapsed check
            // comes before the division.
            this.totalTimeForAnim = pTimeToTake;
        }
    }

    /// <summary>
    /// Tests an axis-aligned box centred on the current position, sized as raw sprite size times
    /// current scale. Edges count as inside and rotation is ignored. Example: xpCur 1, scale 0.5
    /// and raw width 2 give width 1, so x from 0.5 to 1.5 hits. Returns false when
    /// CameraPlacement.Instance is null.
    /// </summary>
    public bool isPointWithinHotspot(float pointXp, float pointYp)
    {
        if (CameraPlacement.Instance != null)
        {
            float xp = this.xpCur;
            float yp = this.ypCur;

            float scale = this.scaleCur;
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
    /// Only sets the flag; the frame swap appears at the next SetTransform, which Update runs each
    /// frame.
    /// </summary>
    public void selectButton()
    {
        this.buttonSelected = true;
    }

    public void deselectButton()
    {
        this.buttonSelected = false;
    }

    /// <summary>
    /// Copies the Cur values into the Transform. Only the colour's alpha is replaced, so its RGB is
    /// kept.
    /// </summary>
    private void SetTransform()
    {
        Transform ourTransform = this.GetComponent<Transform>();

        float ourY = ypCur;
        float ourX = xpCur;
        // The hyperlink is hidden whenever PersistentLocalScript.LINK_TO_EXTERNAL_POLICY is false;
        // its y, rotation, scale and alpha are still applied.
        if ((this.buttonType == ((int)(BUTTON_TYPES.HYPERLINK))) && (!PersistentLocalScript.LINK_TO_EXTERNAL_POLICY))
        {
            ourX = -1000.0f;    // this is how we turn it off and hide it - by putting it off the display screen
        }

        ourTransform.position = new Vector3(ourX, ourY, ourTransform.position.z);
        ourTransform.localRotation = Quaternion.Euler(0.0f, 0.0f, rotateCur);
        ourTransform.localScale = new Vector3(scaleCur, scaleCur, ourTransform.localScale.z);

        SpriteRenderer rend = this.GetComponent<SpriteRenderer>();

        Color tempCol = rend.color;
        tempCol.a = this.alphaCur;

        rend.color = tempCol;

        // The frame is reassigned on every call, so selection changes show on the next frame.
        rend.sprite = availableFrames[this.getImageNum()];
    }

    // Update is called once per frame
    void Update()
    {
        if (this.IsAnimating())
        {
            // figure out anim value
            this.timeElapsedOnAnim += Time.deltaTime;
            // On finishing, every channel snaps to its target and From is set to match, so the
            // next startAnimating begins from rest at the new stage.
            if (this.timeElapsedOnAnim >= this.totalTimeForAnim)
            {
                this.animationInProgress = false;
                this.currentPresetNum = this.presetAnimatingTo;
                this.timeElapsedOnAnim = 0.0f;

                this.xpCur = this.xpTo;
                this.xpFrom = this.xpTo;

                this.ypCur = this.ypTo;
                this.ypFrom = this.ypTo;

                this.scaleCur = this.scaleTo;
                this.scaleFrom = this.scaleTo;

                this.rotateCur = this.rotateTo;
                this.rotateFrom = this.rotateTo;

                this.alphaCur = this.alphaTo;
                this.alphaFrom = this.alphaTo;
            }
            else
            {
                // This is the fraction of time elapsed. Example: 0.25 s into a 1 s tween gives
                // 0.25, so an x going from 0 to 2 is linearly at 0.5.
                float linearVal = this.timeElapsedOnAnim / this.totalTimeForAnim;

                this.xpCur = this.xpFrom + ((this.xpTo - this.xpFrom) * linearVal);
                this.ypCur = this.ypFrom + ((this.ypTo - this.ypFrom) * linearVal);
                this.scaleCur = this.scaleFrom + ((this.scaleTo - this.scaleFrom) * linearVal);
                this.rotateCur = this.rotateFrom + ((this.rotateTo - this.rotateFrom) * linearVal);
                this.alphaCur = this.alphaFrom + ((this.alphaTo - this.alphaFrom) * linearVal);

                // Each linear value is then passed to Accelerator.linearValueToCurve with its
                // range and curve id, which reshapes the easing for that channel.
                this.xpCur = Accelerator.linearValueToCurve(this.xpCur, this.xpFrom, this.xpTo, this.xpAccelType);
                this.ypCur = Accelerator.linearValueToCurve(this.ypCur, this.ypFrom, this.ypTo, this.ypAccelType);
                this.scaleCur = Accelerator.linearValueToCurve(this.scaleCur, this.scaleFrom, this.scaleTo, this.scaleAccelType);
                this.rotateCur = Accelerator.linearValueToCurve(this.rotateCur, this.rotateFrom, this.rotateTo, this.rotateAccelType);
                this.alphaCur = Accelerator.linearValueToCurve(this.alphaCur, this.alphaFrom, this.alphaTo, this.alphaAccelType);
            }
        }

        // Runs every frame, animating or not, so selection changes and the hidden-link check
        // always take effect.
        this.SetTransform();
    }
}
