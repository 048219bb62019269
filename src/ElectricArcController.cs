/*
 * Keeps a fixed pool of electric arc objects matched to the current level's arc items that lie
 * near the camera's vertical view. Start loads the prefab and builds POOL_SIZE deactivated
 * instances, with a parallel elementLive array. Each LateUpdate advances a level timer and frees
 * slots whose item has left the band of visible rows plus four rows of margin. It then walks the
 * level's arc items inside that band and gives any item not yet shown to the first free slot.
 * Finally it passes the shared timer to every live element so their timed stages stay in step.
 */
using UnityEngine;

public class ElectricArcController : MonoBehaviour
{




  
    /// <summary>
    /// Parallel to ArcElements: true while slot i is showing a map item. Only this controller sets
    /// or clears it.
    /// </summary>
    bool[] elementLive;

    public GameObject[] ArcElements;
    /// <summary>
    /// Read when Start sizes the pool and in the slot range check in LateUpdate.
    /// </summary>
    public static int POOL_SIZE = 32;

    private int levelNumber;

    /// <summary>
    /// Seconds accumulated in LateUpdate since Start; elements use it as the clock for their arc
    /// stage.
    /// </summary>
    private float timeSinceLevelStarted;



    private void Awake()
    {
        levelNumber = 1;
    }


    /// <summary>
    /// Stores the validated number. Elements already live keep the level number they were given.
    /// </summary>
    public void setLevelNumber(int pLevel)
    {
        pLevel = LevelSpecifics.validateLevelNumber(pLevel);
        levelNumber = pLevel;
    }



    // Use this for initialization
    void Start()
    {
        GameObject sampleObj = Resources.Load("Prefabs/InGameObjects/ArrayObjects/ElectricArcElement") as GameObject;

        ArcElements = new GameObject[POOL_SIZE];
        elementLive = new bool[POOL_SIZE];
        for (int i = 0; i < POOL_SIZE; i++)
        {
            elementLive[i] = false;
            ArcElements[i] = (GameObject)Instantiate(sampleObj);
            ArcElements[i].GetComponent<ElectricArcScript>().deactivateArcElement();
        }
       timeSinceLevelStarted = 0f;
    }




    /// <summary>
    /// Frees live slots whose element y lies outside the inclusive row range; apart from Start,
    /// this is the only place slots become free.
    /// </summary>
    public void removeOutOfBoundsElements(int pLowestVisibleRow, int pHighestVisibleRow)
    {
        for (int i = 0; i < elementLive.Length; i++)
        {
            if ((elementLive[i] == true) && (ArcElements[i] != null))
            {
                if ((ArcElements[i].GetComponent<ElectricArcScript>().getYp() < pLowestVisibleRow) || (ArcElements[i].GetComponent<ElectricArcScript>().getYp() > pHighestVisibleRow))
                {
                    elementLive[i] = false;
                    ArcElements[i].GetComponent<ElectricArcScript>().deactivateArcElement();
                }
            }
        }
    }

    /// <summary>
    /// Linear search for the slot already showing pMapIndex, or -1. Setting i to the length ends
    /// the loop at the first match.
    /// </summary>
    public int findLiveItemMatchingMapIndex(int pMapIndex)
    {
        int ans = -1;
        for (int i = 0; i < elementLive.Length; i++)
        {
            if ((elementLive[i] == true) && (ArcElements[i] != null))
            {
                if (ArcElements[i].GetComponent<ElectricArcScript>().getIndexInMap() == pMapIndex)
                {
                    ans = i;
                    i = elementLive.Length;
                }
            }
        }
        return ans;
    }

    /// <summary>
    /// Returns -1 when all POOL_SIZE slots are live, in which case further items in range are
    /// skipped until slots free up.
    /// </summary>
    public int findFirstDisabledLiveItem()
    {
        int ans = -1;
        for (int i = 0; i < elementLive.Length; i++)
        {
            if ((elementLive[i] == false) && (ArcElements[i] != null))
            {
                ans = i;
                i = elementLive.Length;
            }
        }
        return ans;
    }



    // Update is called once per frame
    void LateUpdate()
    {

      timeSinceLevelStarted += Time.deltaTime;

        // Rows considered are half the view height on either side of the camera centre, plus a
        // margin of 4, floored. Example: centre 20 and view height 10 give rows 11 to 29.
        float viewCentreY = CameraPlacement.Instance.getCameraYPos();

        float hVh = CameraPlacement.Instance.getViewHeightUnits();

        int MapYLow = Mathf.FloorToInt(viewCentreY - (hVh * 0.5f) - 4f);
        int MapYHigh = Mathf.FloorToInt(viewCentreY + (hVh * 0.5f) + 4f);

        // Removal runs first so that slots freed this frame can be reused by the loop below.
        removeOutOfBoundsElements(MapYLow, MapYHigh);

        int mapRef = -1;

        bool stillAdding = true;
        // mapRef carries the last index found, so each search resumes after it. At most 100 items
        // are visited per frame.
        for (int n = 0; (n < 100) && (stillAdding); n++)
        {
            mapRef = getNextElementWithinRange(mapRef, MapYLow, MapYHigh);
            if (mapRef == -1)
            {
                stillAdding = false;
            }
            else
            {
                int activeIndex = findLiveItemMatchingMapIndex(mapRef);
                if (activeIndex == -1)
                {
                    activeIndex = findFirstDisabledLiveItem();
                    if ((activeIndex >= 0) && (activeIndex < POOL_SIZE))
                    {
                        ArcElements[activeIndex].GetComponent<ElectricArcScript>().receiveData(LevelSpecifics.getArcItemMapX(levelNumber, mapRef), LevelSpecifics.getArcItemMapY(levelNumber, mapRef), levelNumber, mapRef, timeSinceLevelStarted);
                        elementLive[activeIndex] = true;
                    }
                }
            }
        }

      if ((ArcElements != null) && (ArcElements.Length == elementLive.Length))
      {
        for (int i = 0; i < ArcElements.Length; i++)
        {
          if ((elementLive[i] == true) && (ArcElements[i] != null))  // Rely on live check only before calling scripts, not after like in item spawner as we dont want the scripts to be keeping it .active==false after it disables itself.
                                                                     // whereas we want it to keep running to get offscreen
          {
            ArcElements[i].GetComponent<ElectricArcScript>().receiveTimerCount(timeSinceLevelStarted);
          }
        }
      }

    }

    /// <summary>
    /// Scans item indices after pLastRef for the first one that exists with y inside the inclusive
    /// band; a start of -1 begins at index 0, and -1 is returned when none is found.
    /// </summary>
    private int getNextElementWithinRange(int pLastRef, int pLowMapYP, int pHighMapYp)
    {
        int ans = -1;

        for (int i = pLastRef + 1; i < LevelSpecifics.countTotalArcItemsInMap(levelNumber); i++)
        {
            if (LevelSpecifics.doesArcMapItemExist(levelNumber, i) && (LevelSpecifics.getArcItemMapY(levelNumber, i) >= pLowMapYP) && (LevelSpecifics.getArcItemMapY(levelNumber, i) <= pHighMapYp))
            {
                ans = i;
                i = LevelSpecifics.countTotalArcItemsInMap(levelNumber);
            }
        }
        return ans;
    }




}
