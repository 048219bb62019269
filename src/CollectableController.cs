using UnityEngine;

/// <summary>
/// Keeps a fixed pool of 25 Collectable objects. Map items inside the vertical view band are shown
/// on free pool slots, and each item's collected state is kept per map index so a collected item is
/// not shown again.
/// </summary>
public class CollectableController : MonoBehaviour {

    public static int POOL_SIZE = 25;
    private bool[] collectableLive;
    public GameObject[] Collectables;

    private int levelNumber;

    private float sinAmpl;
    private float sinPeriod;
    private float sinTimeElapsed; // Sine offset for animation purposes

    private float radiansPer360Degrees;
    private float sinRadiansPerMapUnit;

    private bool[] mapItemCollected;

    // Use this for initialization
    void Awake () {
        // Obviosly temporarily hardwired:
        levelNumber = 1;
    }

    /// <summary>
    /// Must be called before LateUpdate runs. mapItemCollected is null until this call, and
    /// sinPeriod is 0, which would make the sine offset divide by zero.
    /// </summary>
    public void setLevelNumber(int pLevel) {
        pLevel = LevelSpecifics.validateLevelNumber(pLevel);
        levelNumber = pLevel;

        // Setup map specifics
        sinPeriod = LevelSpecifics.getCollectableSinPeriodForLevel(pLevel);
        sinTimeElapsed = 0;

        // Gives one collected flag per map item. Calling this again resets every item to not
        // collected.
        mapItemCollected = new bool[LevelSpecifics.countTotalCollectableItemsInMap(levelNumber)];
        for(int i=0; i<mapItemCollected.Length; i++)
        {
            mapItemCollected[i] = false;
        }
    }


    // Start is called before the first frame update
    void Start() {
        // The pool is created in Start, so calls into the pool before Start would find
        // Collectables unset.
        GameObject collectabePrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/Collectable") as GameObject;
        Collectables = new GameObject[POOL_SIZE];
        collectableLive = new bool[POOL_SIZE];
        // Initially disabled items
        for (int i=0; i<POOL_SIZE; i++)
        {
            collectableLive[i] = false;
            Collectables[i] = Instantiate(collectabePrefab) as GameObject;
            Collectables[i].GetComponent<Collectable>().DisableItem();
        }

        sinAmpl = 1.0f;

        radiansPer360Degrees = 2 * Mathf.PI;
        // One full sine wave across one screen width of map units.
        sinRadiansPerMapUnit = radiansPer360Degrees / CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH;

        sinTimeElapsed = 0;
    }


    // Sinusoidal movement
    public float getVerticalOffset(float pMapX, float pMapY, int pVerticalEffect)
    {
        if(pVerticalEffect == LevelSpecifics.VERTICAL_NONE)
        {
            return 0;
        } else if (pVerticalEffect == LevelSpecifics.VERTICAL_UP_HALF)
        {
            return 0.5f;
        } else if(pVerticalEffect == LevelSpecifics.VERTICAL_SIN)
        {
            float a = pMapX * sinRadiansPerMapUnit;
            float b = sinTimeElapsed / sinPeriod;
            b = b * radiansPer360Degrees;
            return Mathf.Sin(a + b) * sinAmpl;
        } else if(pVerticalEffect == LevelSpecifics.VERTICAL_UNDEFINED_3)
        {
            return 0;
        } else if(pVerticalEffect == LevelSpecifics.VERTICAL_UNDEFINED_4)
        {
            return 0;
        }
        return 0;
    }

    public float getHorizontalOffset(float pMapX, float pMapY, int pHorizEffect)
    {
        if (pHorizEffect == LevelSpecifics.HORIZONTAL_NONE)
        {
            return 0;
        } else if (pHorizEffect == LevelSpecifics.HORIZ_RT_HALF)
        {
            return 0.5f;
        } else if (pHorizEffect == LevelSpecifics.HORIZ_RT_QUARTER)
        {
            return 0.25f;
        }
        else if (pHorizEffect == LevelSpecifics.HORIZ_UNDEFINED_64)
        {
            return 0;
        }
        else if (pHorizEffect == LevelSpecifics.HORIZ_UNDEFINED_128)
        {
            return 0;
        }
        return 0;
    }

    /*
     * 
     * 
     * removeOutOfBoundsCollectables():
     * Disables collectables beyond pLowestVisibleRow (think: the frame itself may not go there, so no point checking for collectable contact purposes) and pHighestVisibleRow;
     */
    public void removeOutOfBoundsCollectables(int pLowestVisibleRow, int pHighestVisibleRow)
    {
        for (int i = 0; i < collectableLive.Length; i++)
        {
            if (collectableLive[i] &&
                Collectables[i] != null)
            {
                if (Collectables[i].GetComponent<Collectable>().getYP() < pLowestVisibleRow
                    || Collectables[i].GetComponent<Collectable>().getYP() > pHighestVisibleRow)
                {
                    collectableLive[i] = false;
                    Collectables[i].GetComponent<Collectable>().DisableItem();
                }
            }
        }
    }

    // 
    // Returns -1 if not found, index of array item if found
    public int findLiveItemMatchingMapIndex(int pMapIndex)
    {
        int foundInFollowingArrayIdx = -1;
        for (int i=0; i<collectableLive.Length; i++)
        {
            if(collectableLive[i] && Collectables[i] != null)
            {
                if(Collectables[i].GetComponent<Collectable>().getIndexInMap() == pMapIndex)
                {
                    foundInFollowingArrayIdx = i;
                    // Setting i to the length ends the loop at the first match.
                    i = collectableLive.Length;
                }
            }
        }
        return foundInFollowingArrayIdx;
    }

    // 
    // Returns -1 if not found, index of array item if found
    public int findFirstDisabledLiveItem()
    {
        int foundInFollowingArrayIdx = -1;
        for (int i = 0; i < collectableLive.Length; i++)
        {
            if (!collectableLive[i] && Collectables[i] != null)
            {
                foundInFollowingArrayIdx = i;
                i = collectableLive.Length;
            }
        }
        return foundInFollowingArrayIdx;
    }


    /// <summary>
    /// An index outside the range, or a level that has not been set, counts as not collected.
    /// </summary>
    public bool isItemCollected(int pItemNum)
    {
        if (mapItemCollected != null && pItemNum >=0 && pItemNum < mapItemCollected.Length)
        {
            return mapItemCollected[pItemNum];
        }
        return false;
    }


    // Update is called once per frame
    void LateUpdate()
    {
        // Keeps the phase within one period so it does not grow for the whole run. A single
        // subtraction is enough while one frame is shorter than a period.
        sinTimeElapsed = sinTimeElapsed + Time.deltaTime;
        if (sinTimeElapsed >= sinPeriod)
        {
            sinTimeElapsed = sinTimeElapsed - sinPeriod;
        }

        // Screen specifics
        float centerScrnYP = CameraPlacement.Instance.getCameraYPos();
        float frustrumHeight = CameraPlacement.Instance.getViewHeightUnits();
        // The band is the camera view plus 2 * sinAmpl above and below, so items moved by the sine
        // wave are made live before they come into view.
        int lowVisibleRow = Mathf.FloorToInt(centerScrnYP - (frustrumHeight * 0.5f) - (sinAmpl * 2));
        int highVisibleRow = Mathf.FloorToInt(centerScrnYP + (frustrumHeight * 0.5f) + (sinAmpl * 2));

        // First, remove all collectables that exist, but have moved off screen downwards
        removeOutOfBoundsCollectables(lowVisibleRow, highVisibleRow);

        // Check all coordinates in collectables array within vertical screen bounds.
        // if an item is live, and it's already within screen bounds, do nothing.
        // if an item is not live, and within bounds, activate it.

        int lastRef = -1;
        bool stopLooping = false;
        // The limit of 100 bounds the work done in a frame. Items in the band beyond the hundredth
        // are not looked at in that frame.
        for (int loopCtr=0; !stopLooping && loopCtr < 100; loopCtr++)
        {
            lastRef = getNextElementWithinRange(lastRef, lowVisibleRow, highVisibleRow);
            if (lastRef == -1)
            {
                stopLooping = true;
            } else
            {
                int itemArrayLink = findLiveItemMatchingMapIndex(lastRef);
                // If every pool slot is live, the item is skipped and tried again on a later
                // frame.
                if (itemArrayLink == -1)
                {
                    // itemStLink does not yet exist

                    // first find first item in the pool of items that is
                    // currently not active, then activate it...

                    if (!isItemCollected(lastRef))
                    { // ONLY FIND ITEM AND ACTIVATE IT IF ITEM HAS NOT BEEN COLLECTED YET

                        // Exhaustive for-loop just to look for first non live element
                        itemArrayLink = findFirstDisabledLiveItem();

                        // Double run time checks here should be redundant.
                        // but I'm pretty scared atm.
                        if (itemArrayLink >= 0 && itemArrayLink < POOL_SIZE)
                        {
                            // diffrent activate method, the point
                            // of its existance is data activation purposes...
                            Collectables[itemArrayLink].GetComponent<Collectable>().ActivateItem(
                                LevelSpecifics.getCollectableItemMapX(levelNumber, lastRef), LevelSpecifics.getCollectableItemMapY(levelNumber, lastRef), LevelSpecifics.getCollectableItemType(levelNumber, lastRef), lastRef
                                );
                            collectableLive[itemArrayLink] = true;
                        }
                    }
                }

                // else stLink exists and nothing needs to be done
            }
        }



        // Loop through and set the position updates
        // oh god this long check for sanity purposes... I hate myself
        if (Collectables != null && Collectables.Length == collectableLive.Length)
        {
            for (int i=0; i<Collectables.Length; i++)
            {
                if (collectableLive[i] && Collectables[i] != null)
                {
                    // Handling a touched item here, and not in Collectable, keeps the collected
                    // flag, returning the slot and applyCollectableToBike together in the same
                    // frame.
                    if (Collectables[i].GetComponent<Collectable>().isTriggerSet())
                    {
                        // The type is read before DisableItem. A gem's type changes while it is
                        // shown, so the value passed on is whichever type it had at the moment it
                        // was touched.
                        int colectableType = Collectables[i].GetComponent<Collectable>().getCollectableType();
                                        

                        setItemCollectedState(Collectables[i].GetComponent<Collectable>().getIndexInMap(), true);
                        Collectables[i].GetComponent<Collectable>().DisableItem();
                        collectableLive[i] = false;


                        // Sparkles and score added within the CollectableScript, when things hit, just read out
                        BikeMaster.Instance.applyCollectableToBike(colectableType);
                    }
                    else
                    {
                        int mapItemIdx = Collectables[i].GetComponent<Collectable>().getIndexInMap();
                        if (LevelSpecifics.doesCollectableMapItemExist(levelNumber, mapItemIdx)
                            && !isItemCollected(mapItemIdx))
                        {

                            float mapIdxX = LevelSpecifics.getCollectableItemMapX(levelNumber, mapItemIdx);
                            float mapIdxY = LevelSpecifics.getCollectableItemMapY(levelNumber, mapItemIdx);
                            float langd = getVerticalOffset(
                                mapIdxX, mapIdxY,
                                LevelSpecifics.getCollectableItemVerticalOffsetEffect(levelNumber, mapItemIdx)
                                ); //THIS HERE IS THE SINE WAVINESS!!!
                            float diProf = getHorizontalOffset(
                                mapIdxX, mapIdxY,
                                LevelSpecifics.getCollectableItemHorizontalOffsetEffect(levelNumber, mapItemIdx)
                                );
                            // The base map position plus the offsets is written every frame, so a
                            // trophy is teleported again each time by SetNewPosition.
                            float yPos = (float)mapIdxY + langd;
                            float xPos = (float)mapIdxX + diProf;

                            Collectables[i].GetComponent<Collectable>().SetNewPosition(xPos, yPos);
                        }
                        
                    }
                }
            }
        }
    }


    private void setItemCollectedState(int pItemIdx, bool pCollected)
    {
        if (LevelSpecifics.doesCollectableMapItemExist(levelNumber, pItemIdx)
                        && mapItemCollected != null && pItemIdx >= 0 && pItemIdx < mapItemCollected.Length)
        {
            mapItemCollected[pItemIdx] = pCollected;
        }
    }

    /// <summary>
    /// Returns the first map index after pLastRef that exists, is not collected and has map Y
    /// inside the inclusive range, or -1 if there is none. Starting at -1 begins the search from
    /// index 0.
    /// </summary>
    private int getNextElementWithinRange(int pLastRef, int pLowMapYP, int pHighMapYp)
    {
        int foundVertex = -1;
        for (int i=pLastRef+1; i<LevelSpecifics.countTotalCollectableItemsInMap(levelNumber); i++)
        {
            if(LevelSpecifics.doesCollectableMapItemExist(levelNumber, i) && !isItemCollected(i))
            {
                if ((LevelSpecifics.getCollectableItemMapY(levelNumber, i) >= pLowMapYP)
                && (LevelSpecifics.getCollectableItemMapY(levelNumber, i) <= pHighMapYp))
                {
                    // Match found!
                    foundVertex = i;
                    i = LevelSpecifics.countTotalCollectableItemsInMap(levelNumber);
                }
            }
        }
        return foundVertex;
    }
}
