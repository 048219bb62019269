/*
 * Builds the level's scrolling background once a positive level number is known: one sky,
 * TOTAL_STARS stars, TOTAL_LOW_CLOUDS low clouds and TOTAL_HIGH_CLOUDS high clouds, each loaded as
 * a prefab from Resources and instantiated. setLevelNumber must be called before anything appears.
 * Start and then every Update retry the build until it has run, and allIsInstantiated keeps it
 * from running twice. The sky and the stars receive the level number and live-game flag, while
 * each cloud receives the level number and its array index as its cloud type.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour
{
    public static int TOTAL_STARS = 40;
    public static int TOTAL_LOW_CLOUDS = 4;
    public static int TOTAL_HIGH_CLOUDS = 8;
    public GameObject Sky;
    public GameObject[] Stars;
    public GameObject[] LowClouds;
    public GameObject[] HighClouds;

    /// <summary>
    /// Set only after all four groups have been created, so Update stops retrying and never builds
    /// a second set.
    /// </summary>
    bool allIsInstantiated;
    bool instanceForLiveGame;
    int levelNumber = -1;

    void Awake()
    {
        levelNumber = -1;
        allIsInstantiated = false;
        instanceForLiveGame = false;
    }

    public void setLevelNumber(int pLevel, bool pForGame)
    {
        levelNumber = pLevel;
        instanceForLiveGame = pForGame;
    }


    // Use this for initialization
    void Start()
    {
        AttemptInstantiateEverything();

    }

    private void AttemptInstantiateEverything()
    {
        // A level number of zero or below, including the -1 set in Awake, means no level has been
        // given yet, so nothing is built and the next Update tries again.
        if ((!allIsInstantiated) && (levelNumber > 0))
        {
            // We don't get given a level number until after Awake, so the instances are made in Start or in a later Update

            // Sky

            Object resourceObjectSky = Resources.Load("Prefabs/Background/Sky") as GameObject;
            GameObject tempObjSky = (GameObject)resourceObjectSky;
            Sky = Instantiate(tempObjSky);

            Sky.GetComponent<SkyScaler>().setStripNumber(levelNumber, instanceForLiveGame);

            // Stars

            Object resourceObjectStar = Resources.Load("Prefabs/Background/SingleStar") as GameObject;
            GameObject tempObjStar = (GameObject)resourceObjectStar;

            Stars = new GameObject[TOTAL_STARS];

            for (int i = 0; i < TOTAL_STARS; i++)
            {
                Stars[i] = Instantiate(tempObjStar);
                // Set straight after Instantiate, so the star already has its level and mode when
                // its own Start runs later.
                Stars[i].GetComponent<StarBehaviour>().setLevelNumber(levelNumber, instanceForLiveGame);
            }

            // Low Clouds

            Object resourceObjectLowCloud = Resources.Load("Prefabs/Background/LowCloud") as GameObject;
            GameObject tempObjLowCloud = (GameObject)resourceObjectLowCloud;

            LowClouds = new GameObject[TOTAL_LOW_CLOUDS];

            for (int i = 0; i < TOTAL_LOW_CLOUDS; i++)
            {
                LowClouds[i] = Instantiate(tempObjLowCloud);
                // The index is used as the cloud type, which picks the sprite and the vertical
                // band. An index past the cloud's sprite list is clamped to its last entry.
                LowClouds[i].GetComponent<LowCloudBehaviour>().ActivateCloud(i, levelNumber);
                
            }

            // High Clouds

            Object resourceObjectHighCloud = Resources.Load("Prefabs/Background/HighCloud") as GameObject;
            GameObject tempObjHighCloud = (GameObject)resourceObjectHighCloud;

            HighClouds = new GameObject[TOTAL_HIGH_CLOUDS];

            for (int i = 0; i < TOTAL_HIGH_CLOUDS; i++)
            {
                HighClouds[i] = Instantiate(tempObjHighCloud);
                HighClouds[i].GetComponent<HighCloudBehaviour>().ActivateCloud(i, levelNumber);
                
            }

            allIsInstantiated = true;

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!allIsInstantiated)
        {
            AttemptInstantiateEverything();
        }
    }

}
