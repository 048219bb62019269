/*
 * Draws the leftmost piece of the fuse bar, 1 by 1.5 units, five to six units in from the visible
 * left edge. It also holds RENDER_BTM_OFFSET, the height above the bottom of the view that every
 * fuse bar piece reads for its vertical placement, so changing it moves the whole bar. Start sizes
 * and places the sprite, and LateUpdate keeps it pinned to the camera each frame.
 * receiveDynamiteStatus picks the frame from the bar color and from whether time is up.
 */
using UnityEngine;

public class UIFuseBarLftEdge : MonoBehaviour
{

    //constants
    private static float RENDER_HEIGHT_IN_GRID_UNITS = 1.5f;
    private static float RENDER_WIDTH_IN_GRID_UNITS = 1f;
    private static float RENDER_LFT_EDGE_IN_GRID_UNITS = 5f;
    /// <summary>
    /// Public and static rather than const, so any script can change it at runtime; each piece
    /// reads it afresh in every LateUpdate.
    /// </summary>
    public static float RENDER_BTM_OFFSET = 0.85f; //constants



    //singleton pattern
    public static UIFuseBarLftEdge Instance;
    public Sprite[] AnimFrames;
    private int currentBarColor;

    private float renderHeightInUnits;
    private float renderWidthInUnits;

    private float xpCtrInUnits;
    private float ypCtrInUnits;

    private float baseScaleX;
    private float baseScaleY;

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

        float goalHeightInUnits = RENDER_HEIGHT_IN_GRID_UNITS;
        float goalWidthInUnits = RENDER_WIDTH_IN_GRID_UNITS * 1.0f;

        baseScaleX = goalWidthInUnits / spriteRawWidth;
        baseScaleY = goalHeightInUnits / spriteRawHeight;

        renderHeightInUnits = spriteRawHeight * baseScaleY;
        renderWidthInUnits = spriteRawWidth * baseScaleX;

        myTransform.localScale = new Vector3(baseScaleX, baseScaleY, 1.0f);

        // The center sits half a width right of the 5-unit mark, so the 1-unit sprite spans 5 to 6
        // units from the visible left edge.
        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + RENDER_LFT_EDGE_IN_GRID_UNITS + (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }

    //used by other objects in Update()
    public float getYP()
    {
        return ypCtrInUnits;
    }


    public void receiveDynamiteStatus(float timeElapsed, float maxTime, int curBarColor)
    {
        int frameAdj = 0;

        if (timeElapsed >= maxTime)
        {
            frameAdj = 4;

        }
   
        currentBarColor = curBarColor;
        GetComponent<SpriteRenderer>().sprite = AnimFrames[frameAdj + currentBarColor];
    }


    // Late Update is called once per frame - AFTER camera is moved into new position
    void LateUpdate()
    {
        Transform myTransform = this.GetComponent<Transform>();

        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + RENDER_LFT_EDGE_IN_GRID_UNITS + (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }
}
