/*
 * Draws one fixed piece of the fuse bar, 1 unit wide and 1.5 units tall, placed six to seven units
 * in from the visible left edge. That puts it between the UIFuseBarLftEdge piece and the point
 * where the live area starts. Start scales and places the sprite once. LateUpdate re-pins it every
 * frame to the camera's left edge and to the bottom of the view plus
 * UIFuseBarLftEdge.RENDER_BTM_OFFSET. receiveDynamiteStatus only swaps the sprite frame, chosen by
 * bar color and by whether time is up.
 */
using UnityEngine;

public class UIFuseBarLft2nd : MonoBehaviour
{

    //constants
    private static float RENDER_HEIGHT_IN_GRID_UNITS = 1.5f;
    private static float RENDER_WIDTH_IN_GRID_UNITS = 1f;
    private static float RENDER_LFT_EDGE_IN_GRID_UNITS = 6f; //constants

    //singleton pattern
    public static UIFuseBarLft2nd Instance;
    /// <summary>
    /// Indexed as color plus 4 once time is up, so it needs at least curBarColor + 5 entries.
    /// </summary>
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

        // Dividing the goal size by the sprite's raw bounds gives the scale at which it renders
        // exactly 1 by 1.5 units, whatever the art's own size.
        baseScaleX = goalWidthInUnits / spriteRawWidth;
        baseScaleY = goalHeightInUnits / spriteRawHeight;

        renderHeightInUnits = spriteRawHeight * baseScaleY;
        renderWidthInUnits = spriteRawWidth * baseScaleX;

        myTransform.localScale = new Vector3(baseScaleX, baseScaleY, 1.0f);

        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + RENDER_LFT_EDGE_IN_GRID_UNITS + (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }


    public void receiveDynamiteStatus(float timeElapsed, float maxTime, int curBarColor)
    {
        int frameAdj = 0;

        // At or past maxTime the index moves four slots on, into a second set of frames for the
        // same color; for example color 2 shows frame 2 while time runs and frame 6 once it is up.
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
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }
}
