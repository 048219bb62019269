using UnityEngine;

/// <summary>
/// Places one star at a random spot and size, then lifts it one screen height until the sky fade
/// begins, and lowers it into view as progress reaches the high proportion.
/// </summary>
public class StarBehaviour : MonoBehaviour
{    
    public Sprite[] StarAvailableFrames;    

    float StarWidth;
    float StarHeight;

    float ScreenWidth;
    float ScreenHeight;
    float ScreenEdgeL, ScreenEdgeR, ScreenEdgeT, ScreenEdgeB;

    float unshiftedYP;
    
    int levelNumber;
    bool onLiveGame;

    void Awake()
    {
        
    }

    public void setLevelNumber(int pLevelNumber, bool pForLiveGame)
    {
        levelNumber = pLevelNumber;
        onLiveGame = pForLiveGame;
    }


    // Use this for initialization
    void Start()
    {
        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();

        // Subtracting 0.01 keeps the floored index below the array length.
        int randomStarType = (int)Mathf.Floor(UnityEngine.Random.Range(0.0f, ((float)StarAvailableFrames.Length) - 0.01f));
        sr.sprite = StarAvailableFrames[randomStarType];

        StarWidth = sr.sprite.bounds.size.x;
        StarHeight = sr.sprite.bounds.size.y;

        ScreenWidth = CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH;
        ScreenHeight = ScreenWidth / Camera.main.aspect;
        ScreenEdgeL = -(ScreenWidth * 0.5f);
        ScreenEdgeR = -ScreenEdgeL;
        ScreenEdgeB = -(ScreenHeight * 0.5f);
        ScreenEdgeT = -ScreenEdgeB;

        // We now want our star to pop randomly somewhere on the screen. No Fade in or anything here
        Transform xf = this.GetComponent<Transform>();

        float z = xf.position.z;

        // Keeps the star at least its own size away from each screen edge.
        float checkWindowX = ScreenEdgeL + StarWidth;
        float seeWindowX = ScreenEdgeR - StarWidth;

        float checkWindowY = ScreenEdgeB + StarHeight;
        float seeWindowY = ScreenEdgeT - StarHeight;

        float x = UnityEngine.Random.Range(checkWindowX, seeWindowX);
        float y = UnityEngine.Random.Range(checkWindowY, seeWindowY);

        SetNewPosition(x, y, z);

        // Randomly scale the star - between 35% and 85% - the random elements shifts and overlapping should sell the variety enough
        float scaleFactor = UnityEngine.Random.Range(0.35f, 0.85f);
        xf.localScale = new Vector3(scaleFactor, scaleFactor, 1.0f);

        unshiftedYP = y;

    }

    // Update is called once per frame
    void Update()
    {
        Transform xf = this.GetComponent<Transform>();
        float x = xf.position.x;

        float z = xf.position.z;

        float proportionOfMapScrolled = CameraPlacement.Instance.getCurrentCtrTileAsProportionOfFullMap();
        float lowProportion = LevelSpecifics.getMapProportionWhereSkyFadesOff_Low(levelNumber);
        float highProportion = LevelSpecifics.getMapProportionWhereSkyFadesOff_High(levelNumber);

        float proportionScaled = 0.0f;

        // first, work out the scaling in the 0 to 1 range - we then use this to scale UP Y-axis

        if (proportionOfMapScrolled < lowProportion)
        {
            proportionScaled = 1.0f;
        }
        else if (proportionOfMapScrolled > highProportion)
        {
            proportionScaled = 0.0f;
        }
        else
        {
            // Goes from 1 at the low proportion to 0 at the high proportion. For example, with Low
            // 0.2 and High 0.6, a proportion of 0.4 gives 0.5.
            proportionScaled = (proportionOfMapScrolled - highProportion) / (lowProportion - highProportion);            
        }

        // hacking some stars back onto the intro map..
        if (!onLiveGame)
        {
            // Off the live game, stars always sit at their visible position.
            proportionScaled = 0.0f;
        }

        // Now we know the fraction of the Y axis UP, from 0 to 1, we can use it to transform back to the vertical screen offset

        float newY = unshiftedYP + (ScreenHeight * proportionScaled);

        SetNewPosition(x, newY, z);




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


    private void MeasureStarAndScreen()
    {
    }
}
