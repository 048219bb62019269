/*
 * Draws the rightmost piece of the fuse bar, nominally 1 by 1.5 units, four to five units in from
 * the visible right edge. That places it just right of where the live and dead areas stop, five
 * units from that edge. Start sizes and places it, and LateUpdate re-pins it each frame to the
 * camera's right edge and the shared bottom offset. receiveDynamiteStatus only recolors it.
 */
using UnityEngine;

public class UIFuseBarRgtEdge : MonoBehaviour
{

    //constants
    private static float RENDER_HEIGHT_IN_GRID_UNITS = 1.5f;
    private static float RENDER_WIDTH_IN_GRID_UNITS = 1f;
    private static float RENDER_RGT_EDGE_IN_GRID_UNITS = 4f; //constants

    //singleton pattern
    public static UIFuseBarRgtEdge Instance;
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

        // The extra 1.1 on x makes it render 1.1 units wide while placement still uses the 1-unit
        // width, so it reaches 0.05 units past each side of its 4-to-5-unit slot.
        myTransform.localScale = new Vector3(baseScaleX * 1.1f, baseScaleY, 1.0f);

        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleRightEdge() - RENDER_RGT_EDGE_IN_GRID_UNITS - (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }


    public void receiveDynamiteStatus(float timeElapsed, float maxTime, int curBarColor)
    {

        // The sprite is set only when the color changes. Awake starts the stored color at 0, so a
        // first call with color 0 keeps whatever sprite the renderer already had. The time
        // arguments are unused.
        if (currentBarColor != curBarColor)
        {
            currentBarColor = curBarColor;
            GetComponent<SpriteRenderer>().sprite = AnimFrames[currentBarColor];
        }
    }


    // Late Update is called once per frame - AFTER camera is moved into new position
    void LateUpdate()
    {
        Transform myTransform = this.GetComponent<Transform>();

        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleRightEdge() - RENDER_RGT_EDGE_IN_GRID_UNITS - (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

    }
}
