/*
 * Moves one low background cloud, slower than the high clouds and with half their parallax.
 * ActivateCloud picks a sprite by cloud type, places the cloud in one of four quarter-height
 * bands, and rolls a drift speed. Each Update then drifts it sideways, shifts it by 0.35 of the
 * camera's scroll, and wraps it round the screen edges. Its position is tracked relative to the
 * camera in LastKnownXP and LastKnownYP, and SetNewPosition adds the camera's y to make world
 * positions. ActivateCloud has to run first, as Update relies on the edges and the speed it sets.
 */
using UnityEngine;

public class LowCloudBehaviour : MonoBehaviour
{
    /// <summary>
    /// At most 2.5% of the screen width per second.
    /// </summary>
    private const float MAX_SPEED_PER_SEC_AS_FRACTION_OF_FULL_VIEWPORT_WIDTH = 0.025f;
    /// <summary>
    /// Minimum drift is 0.1 of the maximum, which is 0.0025 screen widths per second.
    /// </summary>
    private const float SPEED_LOWEST_THRESHOLD = 0.1f;

    public Sprite[] LowCloudAvailableFrames;
    float PrevFrameTimeSecs;
    bool PrevFrameTimeValid;

    float CloudWidth;
    float CloudHeight;

    float ScreenWidth;
    float ScreenHeight;
    float ScreenEdgeL, ScreenEdgeR, ScreenEdgeB, ScreenEdgeT;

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

        // Cleared so the first frame after activation or reactivation moves by zero elapsed time.
        PrevFrameTimeValid = false;
        
        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();

        if (pCloudType < 0)
        {
            pCloudType = 0;
        }
        // A type beyond the sprite list also takes the last sprite. Only types 1 to 3 pick their
        // own band below.
        if (pCloudType >= LowCloudAvailableFrames.Length)
        {
            pCloudType = LowCloudAvailableFrames.Length - 1;
        }

        sr.sprite = LowCloudAvailableFrames[pCloudType]; 

        CloudWidth = sr.sprite.bounds.size.x;
        CloudHeight = sr.sprite.bounds.size.y;

        ScreenWidth = CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH; 
        ScreenHeight = ScreenWidth / Camera.main.aspect;
        ScreenEdgeL = -(ScreenWidth * 0.5f);
        ScreenEdgeR = -ScreenEdgeL;
        ScreenEdgeB = -(ScreenHeight * 0.5f);
        ScreenEdgeT = -ScreenEdgeB;

        Transform xf = this.GetComponent<Transform>();

        // Band centres are fractions of the half-height: type 0 at +0.25, type 1 at -0.25, type 2
        // at +0.75 and type 3 at -0.75. For a screen height of 8 (edges ±4) the centres are 1, -1,
        // 3 and -3. Any other type keeps the type 0 band.
        float topArea = ScreenEdgeT * 0.25f;

        if (pCloudType == 1)
        {
            topArea = ScreenEdgeB * 0.25f;
        }
        else if (pCloudType == 2)
        {
            topArea = ScreenEdgeT * 0.75f;
        }
        else if (pCloudType == 3)
        {
            topArea = ScreenEdgeB * 0.75f;
        }

        float nextX = UnityEngine.Random.Range(ScreenEdgeL, ScreenEdgeR);

        float shiftWindow = ((ScreenHeight * 0.25f) * 0.5f) - CloudHeight * 0.5f; // each cloud type spans 25% of the height
        // With a screen height of 8 and a cloud height of 0.6, the window is 1 - 0.3 = 0.7, so the
        // centre lands within 0.7 of the band centre and the whole cloud stays inside its quarter.
        float nextY = UnityEngine.Random.Range(-shiftWindow, shiftWindow);
        
        SetNewPosition(nextX, topArea + nextY, xf.position.z);

        LastKnownXP = nextX;
        // Recorded so Update continues from these camera-relative values rather than from the
        // world position.
        LastKnownYP = topArea + nextY;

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
        // x is read back from the transform, which SetNewPosition sets directly, so it carries on
        // from last frame. Speed × seconds × screen width gives the step in units.
        x = x + (ScreenWidth * xDelta);
        LastKnownXP = x;
        
             
        // In the Y dir, we allow for parallax scrolling
        VerticalDistMoved = CameraPlacement.Instance.getDistanceScrolledThisFrame() * 0.35f;
        // Low clouds follow 0.35 of the camera's scroll, half the high clouds' factor. The stored
        // VerticalDistMoved also decides which vertical wrap test runs.
        y += VerticalDistMoved;
        LastKnownYP = y;          
        
        SetNewPosition(x, y, z);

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
    /// Same clamping as for high clouds, with smaller limits. A draw of 0.001 gives 0.001 - 0.0025
    /// &lt; 0, which is clamped to 0 and then raised by 0.0025 to 0.0025. A draw of exactly zero
    /// comes out positive.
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
    /// A cloud is recycled only once it is entirely past the edge it is heading for. The new speed
    /// is drawn before deciding: if it points the same way, the cloud jumps to just outside the
    /// opposite edge; if it reverses, the cloud is left in place and returns the way it came.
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
    /// Vertical wrapping follows the sign of this frame's parallax shift, so a frame with no scroll
    /// checks nothing.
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
                // Clouds falling below the screen while scrolling up are put back just above the
                // top only while the map proportion is under the level's lower sky-fade threshold.
                // After that they are left off screen.
                yOverflowOccurred = true;
                yAfterAdjustement = ScreenEdgeT + CloudHeight * 0.5f;
            }

        }
        else
        {
            // player has gone past the level start (because this only happens when scrolling down)
            if (isScrollingDown && (cloudEdgeB >= ScreenEdgeT))
            {
                
                // When scrolling down, a cloud whose bottom edge is above the top edge reappears
                // half its height below the bottom edge.
                yOverflowOccurred = true;
                yAfterAdjustement = ScreenEdgeB - CloudHeight * 0.5f;                
                
            }        
        }

        if (yOverflowOccurred)
        {
            // Kept in step with the transform, because Update builds the next y from LastKnownYP.
            LastKnownYP = yAfterAdjustement;
            Transform xf = this.GetComponent<Transform>();

            float x = xf.position.x;
            float y = yAfterAdjustement;
            float z = xf.position.z;

            SetNewPosition(x, y, z);
        }
    }
}
