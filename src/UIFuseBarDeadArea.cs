using UnityEngine;

/// <summary>
/// Burnt part of the fuse bar, anchored at the right end. Its width is the share of the bar span
/// already used up, so it grows from zero toward the left as time passes.
/// </summary>
public class UIFuseBarDeadArea : MonoBehaviour
{

    //constants
    private static float RENDER_HEIGHT_IN_GRID_UNITS = 1.5f;
    private static float RENDER_WIDTH_IN_GRID_UNITS = 1f;
    private static float RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT = 7f;
    private static float RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT = 5f; //constants

    //singleton pattern
    public static UIFuseBarDeadArea Instance;
    public Sprite[] AnimFrames;
    private int currentBarColor;

    private float renderHeightInUnits;
    private float renderWidthInUnits;
    private float spriteRawWid;

    private float xpCtrInUnits;
    private float ypCtrInUnits;

    private float baseScaleX;
    private float baseScaleY;
    private float actualScaleX;

    //singleton pattern
    private void Awake()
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
            currentBarColor = 0;
        }
    }

    // Use this for initialization
    void Start()
    {
        float viewHeightUnits = CameraPlacement.Instance.getViewHeightUnits();

        //note: ypCtrInUnits is determined here so there's no chance of flickering
        Transform myTransform = this.GetComponent<Transform>();
        SpriteRenderer mySpriteRenderer = this.GetComponent<SpriteRenderer>();
        float spriteRawWidth = mySpriteRenderer.sprite.bounds.size.x;
        float spriteRawHeight = mySpriteRenderer.sprite.bounds.size.y;

        spriteRawWid = spriteRawWidth;

        float goalHeightInUnits = RENDER_HEIGHT_IN_GRID_UNITS;
        float goalWidthInUnits = RENDER_WIDTH_IN_GRID_UNITS * 1.0f;

        // Scales are worked out from the sprite's own size so any sprite art renders at 1 by 1.5
        // grid units. A sprite with zero width or height would give an infinite scale.
        baseScaleX = goalWidthInUnits / spriteRawWidth;
        baseScaleY = goalHeightInUnits / spriteRawHeight;
        actualScaleX = baseScaleX;

        renderHeightInUnits = spriteRawHeight * baseScaleY;
        renderWidthInUnits = spriteRawWidth * baseScaleX;

        myTransform.localScale = new Vector3(baseScaleX, baseScaleY, 1.0f);

        // Right edge sits 5 units in from the visible right edge, matching where the live bar's
        // span ends.
        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleRightEdge() - RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT - (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);
    }


    public void receiveDynamiteStatus(float timeElapsed, float maxTime, int curBarColor)
    {
        // Clamping keeps pctTime from going negative, which would make the dead width wider than
        // the whole span.
        if (timeElapsed > maxTime)
        {
            timeElapsed = maxTime;
        }

        // Example: maxTime 20, timeElapsed 5 gives pctTime 0.75, so the dead part covers a quarter
        // of the span. maxTime of zero divides by zero.
        float pctTime = (maxTime - timeElapsed) / maxTime; //inverted, so we see less (more) of it as we go along        

        //get the width of the visible game grid available to the bar in units
        float viewWidthUnits = CameraPlacement.Instance.getViewVisibleWidthUnits() - RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT - RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT;

        float showMeWidth = viewWidthUnits * pctTime;
        float deadMeWidth = viewWidthUnits - showMeWidth;

        //get the xpAdj such that we are centered
        float xpRgt = CameraPlacement.Instance.getViewVisibleRightEdge() - RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT; //the right edge of this bar
        // The extra 0.01 keeps a sliver of width so the scale never reaches exactly zero at full
        // time; it also slightly overlaps the live part.
        float xpLft = xpRgt - deadMeWidth - 0.01f; //the left edge of this bar

        //avg to get center
        xpCtrInUnits = (xpLft) + ((xpRgt - xpLft) * 0.50f);

        // Scale is only stored here and applied in LateUpdate, so the bar is sized after the
        // camera has moved for the frame.
        actualScaleX = deadMeWidth / spriteRawWid; //for use to make this bar wider each time being called

        currentBarColor = curBarColor;
        // curBarColor indexes AnimFrames directly and must be in range.
        GetComponent<SpriteRenderer>().sprite = AnimFrames[currentBarColor];
    }



    // Late Update is called once per frame - AFTER camera is moved into new position
    void LateUpdate()
    {
        Transform myTransform = this.GetComponent<Transform>();

        myTransform.localScale = new Vector3(actualScaleX, baseScaleY, 1.0f);
        // Y is recomputed every frame so the bar stays pinned to the bottom of the view as the
        // camera moves.
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;
        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);
    }
}
