using UnityEngine;

/// <summary>
/// Scales the sky sprite to the screen and slides it between two Y offsets as the map scrolls.
/// </summary>
public class SkyScaler : MonoBehaviour
{
    /// <summary>
    /// In-game skies use indices from 0 to this value minus 1; intro skies follow them in the same
    /// sprite array.
    /// </summary>
    public static int TOTAL_SKY_VARIANTS_FOR_INGAME = 16; // Changing this REQUIRES also changing the actual sky sprite files [count in game level]
    public static int TOTAL_SKY_VARIANTS_FOR_INTRO = 8; // Changing this REQUIRES also changing the actual sky sprite files [count in intro MAP level]

    public Sprite[] SkyAvailableFrames;

    float YPosForLowestMapPosition;
    float YPosForHighestMapPosition;

    int levelNumber;
    int stripNumber;
    

    // Use this for initialization    
    void Start()
    {
        Resize();        
    }

    /// <summary>
    /// Chooses the sky sprite. In-game levels from 15 upward cycle modulo 15, so index 15 is never
    /// used. Intro levels are clamped to 16..23.
    /// </summary>
    public void setStripNumber(int pLevel, bool forPlay)
    {
        levelNumber = pLevel;

        int thisOneActuallyIs = pLevel;
        if (thisOneActuallyIs < 0)
        {
            thisOneActuallyIs = 0;
        }
        if (forPlay)
        {
            if (thisOneActuallyIs >= 15)
            {
                thisOneActuallyIs = thisOneActuallyIs % 15;
            }
        }
        else
        {
            if (thisOneActuallyIs < TOTAL_SKY_VARIANTS_FOR_INGAME)
            {
                thisOneActuallyIs = TOTAL_SKY_VARIANTS_FOR_INGAME;
            }

            if (thisOneActuallyIs > (TOTAL_SKY_VARIANTS_FOR_INGAME + TOTAL_SKY_VARIANTS_FOR_INTRO - 1))
            {
                thisOneActuallyIs = (TOTAL_SKY_VARIANTS_FOR_INGAME + TOTAL_SKY_VARIANTS_FOR_INTRO - 1);
            }
        }

        stripNumber = thisOneActuallyIs;

        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
        sr.sprite = SkyAvailableFrames[thisOneActuallyIs];
            
    }

    // Update is called once per frame
    void Update()
    {
        Transform xf = this.GetComponent<Transform>();
        
        // 1st, we work out the y position before the camera's transform, from the proportion of the map scrolled so far
        float yPosBeforeCamTransform = YPosForLowestMapPosition;

        // Intro skies keep the lowest offset. In-game skies stay low until the low fade
        // proportion, move linearly to the high offset by the high proportion, then stay there.
        if (stripNumber < TOTAL_SKY_VARIANTS_FOR_INGAME)
        {
            float proportionScrolledSoFar = CameraPlacement.Instance.getCurrentCtrTileAsProportionOfFullMap();

            if (proportionScrolledSoFar > LevelSpecifics.getMapProportionWhereSkyFadesOff_High(levelNumber))
            {
                yPosBeforeCamTransform = YPosForHighestMapPosition;
            }
            else if (proportionScrolledSoFar > LevelSpecifics.getMapProportionWhereSkyFadesOff_Low(levelNumber))
            {
                proportionScrolledSoFar -= LevelSpecifics.getMapProportionWhereSkyFadesOff_Low(levelNumber);

                // This assumes High is greater than Low; if they are equal, this divides by zero.
                // For example, with Low 0.2 and High 0.6, a proportion of 0.4 maps to halfway.
                float relativeMapProportionWhereSkyFadesOff = 1.0f / ((LevelSpecifics.getMapProportionWhereSkyFadesOff_High(levelNumber) - LevelSpecifics.getMapProportionWhereSkyFadesOff_Low(levelNumber)));

                proportionScrolledSoFar *= relativeMapProportionWhereSkyFadesOff;

                yPosBeforeCamTransform = YPosForLowestMapPosition + ((YPosForHighestMapPosition - YPosForLowestMapPosition) * proportionScrolledSoFar);
            }
        }

        SetNewPosition(xf.position.x, yPosBeforeCamTransform, xf.position.z);
    }

    /// <summary>
    /// Makes 352 px of the 1024 px sprite height fill one screen, and the width fill 110% of the
    /// screen.
    /// </summary>
    private void Resize()
    {
        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();

        // The scale is reset first so that the bounds are the sprite's own.
        this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        float spriteWidth = sr.sprite.bounds.size.x;
        float spriteHeight = sr.sprite.bounds.size.y;

        float newWidthFactor = CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH;

        float newHeightFactor = newWidthFactor / Camera.main.aspect;
        
        Vector3 newScale = new Vector3(1.0f, 1.0f, 1.0f);

        float extraSpace = 1.1f; // the background sprites are too small to fill the viewport, so we enlarge them to guarantee nothing leaks through on wider screens
        
        newScale.x = extraSpace * (newWidthFactor / spriteWidth);

        // Y scaling is trickier: a 352 px section of the 1024 px sprite must always equal 1 screen height, no matter how tall or wide the screen is
        newScale.y = newHeightFactor / (spriteHeight * 352.0f / 1024.0f);

        this.transform.localScale = newScale;

        // Offsets that line up either the top or the bottom 352/1024 window of the sprite with the
        // screen.
        YPosForLowestMapPosition = (spriteHeight * newScale.y * 0.5f) - ((spriteHeight * newScale.y * 0.5f) * (352f / 1024f));
        YPosForHighestMapPosition = -(spriteHeight * newScale.y * 0.5f) + ((spriteHeight * newScale.y * 0.5f) * (352f / 1024f));

        Transform xf = this.GetComponent<Transform>();
        SetNewPosition(xf.position.x, YPosForLowestMapPosition, xf.position.z);
    }

    private void SetNewPosition(float x, float yBeforeCameraTransform, float z)
    {
        Transform xf = this.GetComponent<Transform>();

        // Unlike the clouds and stars, this has no null check, so CameraPlacement.Instance must
        // already exist.
        float cameraYPos = CameraPlacement.Instance.getCameraYPos();

        float finalY = yBeforeCameraTransform + cameraYPos;

        xf.position = new Vector3(x, finalY, z);
    }
}
