/*
 * Draws the burning part of the fuse bar, a stretched sprite whose left end stays seven units in
 * from the visible left edge. At full time it reaches to five units short of the right edge, and
 * its width shrinks in proportion to the time left. Each receive_DynamiteStatus call recomputes
 * width, center x and color, plays a warning tick that speeds up over the last eleven seconds, and
 * moves UIBarSparks to the bar's right end. LateUpdate then applies the stored scale and x with a
 * fresh camera-based y. The sound timing adds Time.deltaTime per call, so it assumes one call per
 * frame.
 */
using UnityEngine;

public class UIFuseBarLiveArea : MonoBehaviour
{

    //constants
    private static float RENDER_HEIGHT_IN_GRID_UNITS = 1.5f;
    private static float RENDER_WIDTH_IN_GRID_UNITS = 1f;
    private static float RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT = 7f;
    private static float RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT = 5f; //constants

    //singleton pattern
    public static UIFuseBarLiveArea Instance;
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
    /// <summary>
    /// Time gathered toward the next warning sound; all bands share it and it is never reset, so a
    /// leftover fraction carries over when the band changes.
    /// </summary>
    private float finalSecsSoundFXCounter;
    /// <summary>
    /// Set to 1.75 while 5 to 11 seconds remain, then raised by 0.05 after each sound in the final
    /// 1.5 seconds.
    /// </summary>
    private float finalSecPitch;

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

        baseScaleX = goalWidthInUnits / spriteRawWidth;
        baseScaleY = goalHeightInUnits / spriteRawHeight;
        actualScaleX = baseScaleX;

        renderHeightInUnits = spriteRawHeight * baseScaleY;
        renderWidthInUnits = spriteRawWidth * baseScaleX;

        myTransform.localScale = new Vector3(baseScaleX, baseScaleY, 1.0f);

        xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT + (renderWidthInUnits * 0.5f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);

        finalSecsSoundFXCounter = 0;
    }


    public void receive_DynamiteStatus(float timeElapsed, float maxTime, int curBarColor)
    {
        bool isFast = false;

        // Time past maxTime is clamped and flagged isFast, which skips every warning sound and is
        // passed on to the sparks; exactly maxTime is not flagged and still falls in the last
        // band.
        if (timeElapsed > maxTime)
        {
            timeElapsed = maxTime;
            isFast = true;

        }

        if (!isFast)
        {

            // Bands are tested from least time left upward and only the first match runs. With 1.5
            // s or less left a tick plays every 0.25 s; with up to 2.5 s left, every 0.5 s at
            // pitch 1.6. Up to 5 s left gives every 0.5 s at 1.5, and up to 11 s left every 1 s at
            // 1.4. More time left plays nothing.
            if(timeElapsed >= (maxTime - 1.5f) )
            {
                //play sound effect 4x/sec

                finalSecsSoundFXCounter += Time.deltaTime;

                if(finalSecsSoundFXCounter >= 0.25f)
                {
                    //remove any extra accumulated time as a safety measure
                    while (finalSecsSoundFXCounter >= 0.25f)
                    {
                        finalSecsSoundFXCounter -= 0.25f;
                    }

                    PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.TIME_RUNNING_OUT, finalSecPitch);
                    finalSecPitch += 0.05f;

                }
            }
            else if (timeElapsed >= (maxTime - 2.5f))
            {
                finalSecsSoundFXCounter += Time.deltaTime;

                if (finalSecsSoundFXCounter >= 0.5f)
                {
                    //remove any extra accumulated time as a safety measure
                    while (finalSecsSoundFXCounter >= 0.5f)
                    {
                        finalSecsSoundFXCounter -= 0.5f;
                    }

                    PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.TIME_RUNNING_OUT, 1.6f);

                }
            }
            else if (timeElapsed >= (maxTime - 5.0f))
            {
                finalSecsSoundFXCounter += Time.deltaTime;

                if (finalSecsSoundFXCounter >= 0.5f)
                {
                    //remove any extra accumulated time as a safety measure
                    while (finalSecsSoundFXCounter >= 0.5f)
                    {
                        finalSecsSoundFXCounter -= 0.5f;
                    }

                    PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.TIME_RUNNING_OUT, 1.5f);
                }
            }
            else if (timeElapsed >= (maxTime - 11.0f))
            {
                finalSecPitch = 1.75f;
                finalSecsSoundFXCounter += Time.deltaTime;

                if (finalSecsSoundFXCounter >= 1.0f)
                {

                    // A single interval is removed here, so a frame longer than a second leaves
                    // the counter at 1 or more and the next call plays again.
                    finalSecsSoundFXCounter -= 1.0f;
                    PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.TIME_RUNNING_OUT, 1.4f);
                }
            }

        }

        // Runs from 1 at zero elapsed down to 0 at maxTime.
        float pctTime = (maxTime - timeElapsed) / maxTime; //inverted, so we see less of it as we go along        

        //get the width of the visible game grid available to the bar in units
        float viewWidthUnits = CameraPlacement.Instance.getViewVisibleWidthUnits() - RENDER_MAX_EDGE_IN_GRID_UNITS_FROM_RGT - RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT;

        // Worked example: a visible width of 30 leaves 30 - 5 - 7 = 18 units. With maxTime 60 and
        // 15 s elapsed, pctTime is 0.75, so the bar is 13.5 units wide, spans 7 to 20.5 units from
        // the left edge and is centered 6.75 units past its left end.
        float showMeWidth = viewWidthUnits * pctTime;

        //get the xpAdj such that we are centered
        float xpLft = CameraPlacement.Instance.getViewVisibleLeftEdge() + RENDER_MIN_EDGE_IN_GRID_UNITS_FROM_LFT; //the left edge of this bar
        float xpRgt = xpLft + showMeWidth; //the right edge of this bar

        //avg to get center
        xpCtrInUnits = (xpLft) + ((xpRgt - xpLft) * 0.50f);

        // Raw sprite width times this scale equals showMeWidth, so the rendered bar is exactly
        // that wide; once time is up it is 0 and the bar vanishes.
        actualScaleX = showMeWidth / spriteRawWid; //for use to make this bar narrower each time being called

        currentBarColor = curBarColor;
        GetComponent<SpriteRenderer>().sprite = AnimFrames[currentBarColor];


        // Uses the same bottom-offset y as the bar pieces, so the sparks sit level with the bar at
        // its right end, xpRgt.
        float ypSparks = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;

        UIBarSparks.Instance.set_Everything(xpRgt, ypSparks, 0.5f, isFast);
    }



    // Late Update is called once per frame - AFTER camera is moved into new position
    void LateUpdate()
    {
        Transform myTransform = this.GetComponent<Transform>();

        myTransform.localScale = new Vector3(actualScaleX, baseScaleY, 1.0f);
        ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() - CameraPlacement.Instance.getViewHeightUnits() * 0.5f + UIFuseBarLftEdge.RENDER_BTM_OFFSET;
        myTransform.position = new Vector3(xpCtrInUnits, ypCtrInUnits, myTransform.position.z);
    }
}
