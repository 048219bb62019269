/*
 * Moves one high background cloud. ActivateCloud picks its sprite from the cloud type, places it
 * at a random x inside a horizontal strip of the screen chosen by that type, and rolls a drift
 * speed. Each Update then moves it sideways by that speed scaled to screen width and elapsed time,
 * shifts it vertically by 0.7 of the camera's scroll this frame, and wraps it round the screen
 * edges. Positions are kept relative to the camera in LastKnownXP and LastKnownYP, and
 * SetNewPosition adds the camera's y to make world positions. ActivateCloud must run before
 * Update, because it sets the edges and the speed.
 */
using UnityEngine;

public class HighCloudBehaviour : MonoBehaviour
{
    /// <summary>
    /// Speeds are fractions of the screen width per second, so at this value a cloud covers at most
    /// 5% of the screen width each second.
    /// </summary>
    private const float MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH = 0.05f;
    /// <summary>
    /// Fraction of the maximum that is the slowest allowed drift, here 0.25 × 0.05 = 0.0125 screen
    /// widths per second.
    /// </summary>
    private const float SPEED_LOWEST_THRESHOLD = 0.25f;

    public Sprite[] HighCloudAvailableFrames;
    float PrevFrameTimeSecs;
    /// <summary>
    /// False until the first Update after activation, so that frame moves by zero time instead of
    /// by the time since an earlier run.
    /// </summary>
    bool PrevFrameTimeValid;

    float CloudWidth;
    float CloudHeight;

    float ScreenWidth;
    float ScreenHeight;
    float ScreenEdgeL, ScreenEdgeR, ScreenEdgeB, ScreenEdgeT;

    /// <summary>
    /// Camera-relative position; SetNewPosition turns it into a world position by adding the
    /// camera's y.
    /// </summary>
    float LastKnownXP;
    float LastKnownYP;

    float CurrentXSpeed;
    float VerticalDistMoved;

    int levelNumber;

    public void setLevelNumber(int pLevelNumber)
    {
        levelNumber = pLevelNumber;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void DisableCloud()
    {
        this.gameObject.SetActive(false);
    }

    public void ActivateCloud(int pCloudType, int pLevelNumber)
    {
        setLevelNumber(pLevelNumber);

        PrevFrameTimeValid = false;

        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();

        // Out-of-range types are clamped. With 8 sprites, for example, type 9 uses the last sprite
        // and the topmost strip.
        if (pCloudType < 0)
        {
            pCloudType = 0;
        }
        if (pCloudType >= HighCloudAvailableFrames.Length)
        {
            pCloudType = HighCloudAvailableFrames.Length - 1;
        }

        sr.sprite = HighCloudAvailableFrames[pCloudType];

        CloudWidth = sr.sprite.bounds.size.x;
        CloudHeight = sr.sprite.bounds.size.y;

        // Screen edges are camera-relative and centred on zero; the height follows from the fixed
        // width and the main camera's aspect ratio.
        ScreenWidth = CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH;
        ScreenHeight = ScreenWidth / Camera.main.aspect;
        ScreenEdgeL = -(ScreenWidth * 0.5f);
        ScreenEdgeR = -ScreenEdgeL;
        ScreenEdgeB = -(ScreenHeight * 0.5f);
        ScreenEdgeT = -ScreenEdgeB;

        Transform xf = this.GetComponent<Transform>();

        float strip = (ScreenEdgeT - ScreenEdgeB);
        strip /= HighCloudAvailableFrames.Length;
        // Splits the screen height into one strip per sprite and centres the cloud in strip
        // pCloudType, counted from the bottom. For example, a height of 10 and 5 sprites give
        // strips of 2, so type 1 is centred at -5 + 1 + 2 = -2.
        float allotedStripForCloud = ScreenEdgeB + (strip * 0.5f) + (strip * pCloudType);

        float nextX = UnityEngine.Random.Range(ScreenEdgeL, ScreenEdgeR);
        float subStrip = (strip - CloudHeight * 0.5f);
        // Random offset either side of the strip centre, of up to the strip height less half the
        // cloud height.
        float nextY = UnityEngine.Random.Range(-subStrip, subStrip);

        SetNewPosition(nextX, allotedStripForCloud + nextY, xf.position.z);

        LastKnownXP = nextX;
        LastKnownYP = allotedStripForCloud + nextY;

        CurrentXSpeed = generateNewSpeedPerSec();
        VerticalDistMoved = 0.0f;

        this.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        float nowTime = Time.time;

        float timePassedSinceLastMove = 0.0f;
        if (PrevFrameTimeValid)
        {
            timePassedSinceLastMove = (nowTime - PrevFrameTimeSecs);
        }

        Transform xf = this.GetComponent<Transform>();

        float x = xf.position.x;
        float y = LastKnownYP; // <-- special case: due to the parallax scrolling, we are guaranteed to know exactly where the cloud was last frame
        float z = xf.position.z;

        float xDelta = CurrentXSpeed * timePassedSinceLastMove;
        // The speed is in screen widths per second, so it is scaled by the screen width: 0.02 ×
        // 0.5 s × 20 units moves the cloud 0.2 units.
        x = x + (ScreenWidth * xDelta);
        LastKnownXP = x;


        // In the Y dir, we allow for parallax scrolling
        VerticalDistMoved = CameraPlacement.Instance.getDistanceScrolledThisFrame() * 0.7f;
        // VerticalDistMoved holds 0.7 of this frame's camera scroll. Its sign later tells
        // checkForVerticalOverflow which way the view is moving.
        y += VerticalDistMoved;
        LastKnownYP = y;

        SetNewPosition(x, y, z);

        // Both wrap checks run after the move, so a cloud that has just left the screen is
        // repositioned in the same frame.
        checkForHorizontalOverflow();

        checkForVerticalOverflow();

        PrevFrameTimeSecs = nowTime;
        PrevFrameTimeValid = true;
    }

    private void SetNewPosition(float x, float yBeforeCameraTransform, float z)
    {
        Transform xf = this.GetComponent<Transform>();

        float cameraYPos = 0.0f;
        if (CameraPlacement.Instance != null)
        {
            cameraYPos = CameraPlacement.Instance.getCameraYPos();
        }

        float finalY = yBeforeCameraTransform + cameraYPos;

        xf.position = new Vector3(x, finalY, z);
    }

    /// <summary>
    /// Draws a random signed speed, then raises any magnitude below the minimum to that minimum
    /// while keeping the sign. A draw of -0.004 becomes -0.0125, while 0.03 comes out unchanged
    /// because 0.03 - 0.0125 + 0.0125 = 0.03. A draw of exactly zero comes out positive.
    /// </summary>
    private float generateNewSpeedPerSec()
    {
        float speed = UnityEngine.Random.Range(-MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH, MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH);

        bool wasNeg = false;
        if (speed < 0.0f)
        {
            wasNeg = true;
        }

        if (wasNeg)
        {
            speed = -speed;
        }

        speed -= MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH * SPEED_LOWEST_THRESHOLD;

        if (speed < 0.0f)
        {
            speed = 0.0f;
        }

        speed += MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH * SPEED_LOWEST_THRESHOLD;

        if (wasNeg)
        {
            speed = -speed;
        }

        return speed;
    }

    /// <summary>
    /// Only the edge the cloud is heading for is checked. Once the cloud is wholly past that edge,
    /// a new speed is drawn. If the new speed keeps the same direction, the cloud jumps to just
    /// beyond the opposite edge; if it reverses, the cloud stays put and drifts back in.
    /// </summary>
    private void checkForHorizontalOverflow()
    {
        float cloudEdgeL = LastKnownXP - CloudWidth * 0.5f;
        float cloudEdgeR = LastKnownXP + CloudWidth * 0.5f;

        bool isNegSpeed = false;
        if (CurrentXSpeed < 0.0f)
        {
            isNegSpeed = true;
        }

        bool xOverflowOccurred = false;
        float xAfterAdjustement = LastKnownXP;

        if (isNegSpeed)
        {
            // going left
            if (cloudEdgeR <= ScreenEdgeL)
            {
                CurrentXSpeed = generateNewSpeedPerSec();

                if (CurrentXSpeed < 0.0f)
                {
                    xOverflowOccurred = true;
                    xAfterAdjustement = ScreenEdgeR + CloudWidth * 0.5f;
                }
            }
        }
        else
        {
            // going right
            if (cloudEdgeL >= ScreenEdgeR)
            {
                CurrentXSpeed = generateNewSpeedPerSec();

                if (CurrentXSpeed > 0.0f)
                {
                    xOverflowOccurred = true;
                    xAfterAdjustement = ScreenEdgeL - CloudWidth * 0.5f;
                }
            }
        }

        if (xOverflowOccurred)
        {
            // We end up applying a teleport jump AND a min/max speed
            Transform xf = this.GetComponent<Transform>();

            float x = xAfterAdjustement;
            float y = xf.position.y;
            float z = xf.position.z;

            SetNewPosition(x, y, z);
        }
    }

    /// <summary>
    /// Wraps by the direction of this frame's scroll: a negative VerticalDistMoved is treated as
    /// scrolling up, a positive one as down, and zero runs neither test.
    /// </summary>
    private void checkForVerticalOverflow()
    {
        float cloudEdgeB = LastKnownYP - CloudHeight * 0.5f;
        float cloudEdgeT = LastKnownYP + CloudHeight * 0.5f;

        bool isScrollingUp = false;
        bool isScrollingDown = false;

        if (VerticalDistMoved < 0.0f)
        {
            isScrollingUp = true;
        }

        if (VerticalDistMoved > 0.0f)
        {
            isScrollingDown = true;
        }

        bool yOverflowOccurred = false;
        float yAfterAdjustement = LastKnownYP;

        if (isScrollingUp)
        {
            // sky is leaving the bottom of the screen
            if ((cloudEdgeT <= ScreenEdgeB) && (CameraPlacement.Instance.getCurrentCtrTileAsProportionOfFullMap() < LevelSpecifics.getMapProportionWhereSkyFadesOff_Low(levelNumber)))
            {
                // A cloud whose top has passed below the bottom edge is moved above the top edge,
                // but only while the camera's map proportion is under the level's lower sky-fade
                // threshold. Past that point, clouds leaving the bottom are not brought back.
                yOverflowOccurred = true;
                yAfterAdjustement = ScreenEdgeT + CloudHeight * 0.5f;
            }

        }
        else
        {
            // player has gone past the level start (because this only happens when scrolling down)
            if (isScrollingDown && (cloudEdgeB >= ScreenEdgeT))
            {
                
                // Scrolling down has no map-proportion check: a cloud whose bottom has passed
                // above the top edge always reappears half its height below the bottom edge.
                yOverflowOccurred = true;
                yAfterAdjustement = ScreenEdgeB - CloudHeight * 0.5f;                
                
            }          
        }

        if (yOverflowOccurred)
        {
            // LastKnownYP must change too, since the next Update builds its y from it rather than
            // from the transform.
            LastKnownYP = yAfterAdjustement;
            Transform xf = this.GetComponent<Transform>();

            float x = xf.position.x;
            float y = yAfterAdjustement;
            float z = xf.position.z;

            SetNewPosition(x, y, z);
        }
    }
}
