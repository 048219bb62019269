using UnityEngine;

/// <summary>
/// Once per scene creation (level played), this instance of Monobehaviour needs to set up the level scene elements.
/// If we were going to bake a scene for each level we wouldn't need this, but we need to change levels without 
/// changing the scene each time.
/// </summary>
public class LevelInitializer : MonoBehaviour {



    /// <summary>
    /// Provides direct acces to the public methods of this script from other Monobehaviour scripts.
    /// </summary>
    public static LevelInitializer Instance = null;


    /// <summary>
    /// Part of the Singleton guising (and forcing) code.  Sets Instance, and removes any
    /// further copy of this object.
    /// </summary>
    void Awake()
    {
        // Standard singleton task to make sure this instance is the only one.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // Destroying the duplicate leaves only the first initializer's Start to set up the
            // level, so it runs once per scene load.
            Destroy(gameObject);
        }

    }//void Awake()


    //                          INITIALISATION

    /// <summary>
    /// Start is called before the first frame update, so it will have been called for
    /// each object in the scene.
    /// 
    /// So tell each of the game elements that need to be set up what level number they are
    /// to initialise for: the map, camera, collectables, background, electric arcs, finish flag,
    /// creatures and curtains.
    /// </summary>
    void Start () {

        // The level number and front curtain image come from PersistentLocalScript, because it
        // survives the reload of the single game scene.
        int levelPlayed = PersistentLocalScript.Instance.GetSelectedLevelNumber();
        int frontCurtainImageNum = PersistentLocalScript.Instance.GetCurtainFrontImage();

        // Start runs after every Awake in the scene, so GameControl.Instance and its instantiated
        // controllers already exist here. The order matches GameControl.setLevelNumber, with the
        // curtains set last so their hold countdown starts after everything is placed.
        GameControl.Instance.LoadMap(levelPlayed);
        GameControl.Instance.SetCameraLevelNum(levelPlayed);
        GameControl.Instance.SetCollectablesLevelNum(levelPlayed);
        GameControl.Instance.SetBackgroundLevelNum(levelPlayed);
        GameControl.Instance.SetArcsLevelNum(levelPlayed);
        GameControl.Instance.SetFlagLevelNum(levelPlayed);
        GameControl.Instance.SetCreatureLevelNum(levelPlayed);
        GameControl.Instance.setCurtainsLevelNumber(levelPlayed, frontCurtainImageNum);

    }   //void Start ()
   
}   //public class LevelInitializer : MonoBehaviour
