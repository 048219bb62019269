using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// GameControl is the main game control script.
/// 
/// It instantiates the various game objects that relate to a level.
/// It also has functions that can be called to pass the level number to 
///  various game components and so make them level appropriate.
/// 
/// During the game it watches for 'Back' and 'Menu' button presses.
/// 
/// It watches and deals with the 'curtain' opening and closing.
/// 
/// It deals with the score gained from the level and transfers it to the 
///  persistent script so it can be remembered for display on the Level Done screen.
/// 
/// It tells the persistent script that the game is over or that a level
///  has been completed and provides access to this information.
///      
/// It has functions to transfer data to the running total score during the 
///  level done screen and to return the score transferred during that time 
///  to zero.
/// 
/// </summary>
public class GameControl : MonoBehaviour
{

    //                       INTERFACING : PUBLIC FIELDS
    // Singleton instance
    public static GameControl Instance;

    // The scene has various in-game objects that do not have a consistent specific
    //  linkage between them, so the container object references placed in the editor
    //  by dragging will be null.
    // The execution of the code below the call to instantiate them sets up the references.
    // Any code that uses these references must ensure that the initialisation has been
    //  performed prior to their use.
    public GameObject Background;
    /// <summary>
    /// These references are assigned in Awake from Resources prefabs, so anything set in the editor
    /// is overwritten on the surviving instance; on a duplicate instance they keep whatever the
    /// editor held.
    /// </summary>
    public GameObject CollectableObjects;
    public GameObject ElectricArcs;
    public GameObject Creatures;
    public GameObject FinishFlag;

    public GameObject EdgeMasks;

    /// <summary>
    /// Assigned only by LoadMap; it stays null until a level number has been passed in, and each
    /// LoadMap call instantiates a fresh map without destroying the previous one.
    /// </summary>
    public GameObject CurrentLevelMap;

    //                         INTERFACING : CLASS FIELDS

    // Initial value is 'false'.
    // The code detects an object colliding with a finish flag object.
    // It sets the field value to 'true'.
    //Changing it back is not prohibited but the code has no reason to do so.
    //It will normally play on Start() code never to do so.
    private bool gameIsOver;

    // Initial value is 'false'.
    // The code detects an object colliding with a finish flag object.
    // It sets the field value to 'true'.
    //Changing it back is not prohibited but the code has no reason to do so.
    //It will normally play on Start() code never to do so.
    private bool levelIsCompleted;

    // Initial values is 0.
    // For the duration of the main game scene the value increases as the collect gems
    //  are visited.
    // Once the game has transitioned to the LevelDone scene, the next visiting will have
    //  no effect on the value of total.
    // This is respected by the code not having any way of changing it except the one
    //  that increments it.
    private int totalGemsCollected;

    // Code to handle the transfer of score to the score amassed during this level.
    // The score gained during the Level is transferred to the score amassed during the 
    //  level with the code taking the digits one by one.
    // This is because it is nicer to see them going one by one than the total jumping
    //  about inconsistently.
    private long amountTransferred;

    // This works in conjunction with the functionality that handles the transfer
    //  of score to the total score amassed in the current level.
    private bool scoreInTransferValid;
    /// <summary>
    /// Holds the part of the level score not yet moved to the running total; it is only meaningful
    /// while scoreInTransferValid is true.
    /// </summary>
    private long scoreInTransfer;

    // needs to hold the curtains closed for a couple of frames until they are correctly rendered.
    private int holdCurtainsClosedFrameCount;

    //above functionality tells us if curtains can animate ON and OFF but this is different
    // curtains ON/OFF needs to be monitored by MenuScript as well.
    private bool curtainsHaveStartedMovingOff;
    /// <summary>
    /// Set true only by prepareCurtainsForClosing; Update reads it so a Back or Menu press does not
    /// restart a closing sequence that is already running.
    /// </summary>
    private bool curtainsHaveStartedMovingOn;

    // watching for the 'Back' and 'Menu' buttons being pressed.
    private bool backButtonPressed;
    /// <summary>
    /// Each latch is set once per scene and never cleared here, so a second press of the same key
    /// is ignored and Update keeps polling the curtains until they finish.
    /// </summary>
    private bool menuButtonPressed;

    // performs the instantiations and name tag settings required if it has not 
    //  already been performed.
    void Awake()
    {
        // Standard singleton task to make sure this instance is the only one.
        if (Instance == null)
        {
            // The first GameControl to wake claims the singleton, and only that instance runs the
            // instantiation block below.
            Instance = this;
        }
        else if (Instance != this)
        {
            // Destroy takes effect at the end of the frame, so the rest of this Awake still runs
            // on the duplicate, but the Instance == this test keeps it from instantiating
            // anything.
            Destroy(gameObject);
        }

        //instantiate other elements required for a level.
        //They will not persist, so for each level played, they will be recreated.
        //We also need the code to recognise that it needs to load the correct
        // resources for each of the elements we are about to instantiate.
        if (Instance ==  this)
        {
            //We wish the screen to remain on-screen for as long as the game is in play.
            Screen.sleepTimeout = (-1);


            // Resources.Load returns null when the path is missing, and Instantiate(null) then
            // throws, so each of these paths must match a prefab under a Resources folder.
            GameObject collectableObjectsAssemblyPrefab = Resources.Load("Prefabs/InGameObjects/LevelDependentArrays/CollectableController") as GameObject;
            CollectableObjects = (GameObject)Instantiate(collectableObjectsAssemblyPrefab);

            GameObject backgroundAssemblyPrefab = Resources.Load("Prefabs/Background/BackgroundController") as GameObject;
            Background = (GameObject)Instantiate(backgroundAssemblyPrefab);
            
            GameObject arcAssemblyPrefab = Resources.Load("Prefabs/InGameObjects/LevelDependentArrays/ElectricArcArray") as GameObject;
            ElectricArcs = (GameObject)Instantiate(arcAssemblyPrefab);
            
            GameObject creatureAssemblyPrefab = Resources.Load("Prefabs/InGameObjects/LevelDependentArrays/MovingObjectArray") as GameObject;
            Creatures = (GameObject)Instantiate(creatureAssemblyPrefab);

            
            GameObject finishFlagAssemblyPrefab = Resources.Load("Prefabs/InGameObjects/SingleObjects/FinishFlag") as GameObject;
            FinishFlag = (GameObject)Instantiate(finishFlagAssemblyPrefab);
            // Instantiate returns the new clone or throws, so this fallback search by tag is only
            // reached if the cast leaves FinishFlag null.
            if(FinishFlag == null)
            { FinishFlag = GameObject.FindWithTag("FinishFlagTag"); }

            
            GameObject EdgeMasksAssemblyPrefab = Resources.Load("Prefabs/Overlay/EdgeMaskController") as GameObject;
            // The two-frame hold set next is counted down in Update before the curtains are told
            // to open.
            EdgeMasks = (GameObject)Instantiate(EdgeMasksAssemblyPrefab);

            //need to hold curtains closed for a couple of frames until they are correctly rendered.
            holdCurtainsClosedFrameCount = 2;
        }
    }

    /// <summary>
    /// code in this method loads the prefab of the map (piece of scenery) assigned for the given level.
    /// It needs to be passed the level number.
    /// </summary>
    /// <param name="pLevel"></param>
    public void LoadMap(int pLevel)
    {
        // The prefab path comes from LevelSpecifics for the given level; an unknown level gives a
        // null prefab and Instantiate then throws.
        GameObject CurrentLevelMapPrefab = Resources.Load(LevelSpecifics.getMapPrefabName(pLevel)) as GameObject;
        CurrentLevelMap = (GameObject)Instantiate(CurrentLevelMapPrefab);

        //any transfer of the score that was in final stages of transfer to the score
        // amassed so far will no longer be valid for a new level, so mark it is invalid.
        scoreInTransferValid = false;
        // Clearing the transfer here makes the next transferSomeScoreDuringLevelDone call read the
        // score afresh instead of carrying a leftover from the previous level.
        scoreInTransfer = 0;
    }

    /// <summary>
    /// For the Camera to be level appropriate, it needs to be passed the level
    /// number.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetCameraLevelNum(int pLevel)
    {
        // Each of these setters depends on the references assigned in Awake, so they must not be
        // called before this object's Awake has run.
        CameraPlacement.Instance.receiveLevelNumber(pLevel);
    }

    /// <summary>
    /// For the Collectable Controller to place the collectables appropriate
    /// to a game level, it needs to be passed the level number.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetCollectablesLevelNum(int pLevel)
    {
        CollectableObjects.GetComponent<CollectableController>().setLevelNumber(pLevel);
    }

    /// <summary>
    /// For the Background Controller to place the backdrop animations for the level
    /// it needs to be passed the level number.
    /// With regard to animations there are two things going on here: one is that it must
    /// place the animations in the scene, the other is that it must start them playing.  This
    /// matters here because on the IntroScreen we would not want the AnimationController class
    /// to play any animations.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetBackgroundLevelNum(int pLevel)
    {
        // Passing true asks BackgroundControl to start its animations as well as place them, which
        // this game scene wants.
        Background.GetComponent<BackgroundControl>().setLevelNumber(pLevel, true);
    }

    /// <summary>
    /// For the ElectricArcController to produce the level's arcs placement and animation
    /// it will need to be passed the level number.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetArcsLevelNum(int pLevel)
    {
        ElectricArcs.GetComponent<ElectricArcController>().setLevelNumber(pLevel);
    }

    /// <summary>
    /// In order for the finish flag to be placed in the correct position it needs to be
    /// passed the level number.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetFlagLevelNum(int pLevel)
    {
        FinishFlag.GetComponent<FinishFlagScript>().setLevelNumber(pLevel);
    }

    /// <summary>
    /// MovingObjectArrayScript tells some scripts what their level number is and
    /// tells other scripts to start playing.  
    /// 
    /// This matters here because on the IntroScreen it will only advertise level
    /// numbers and never tell the other script to start animations.
    /// </summary>
    /// <param name="pLevel"></param>
    public void SetCreatureLevelNum(int pLevel)
    {
        Creatures.GetComponent<MovingObjectArrayScript>().setLevelNumber(pLevel);
    }


    /// <summary>
    /// If a call was placed to exit back to the Intro Screen, then the curtain controller
    /// will have been put into a state to start animating closed.
    /// 
    /// So, closing the curtain will remove the current prefabs and place the edges of the 
    /// screen masking graphic and the main background graphic.
    /// 
    /// Then prepare to animate the curtains open to show the new masking graphic (edges of screen)
    /// and backdrop graphic.
    /// </summary>
    public void setCurtainsLevelNumber(int pLevel, int pFrontCurtainImageNum)
    {

        // The curtain arguments are (closing=false, 1.0f, true, front image number), so this sets
        // up an opening sequence; it does not start it, because beginAnimating is left to the
        // frame countdown in Update.
        CurtainControllerScript.Instance.initialiseCurtains(false, 1.0f, true, pFrontCurtainImageNum);
        // Resetting both movement flags marks the new level as not yet in any curtain sequence.
        holdCurtainsClosedFrameCount = 2;
        curtainsHaveStartedMovingOff = false;
        curtainsHaveStartedMovingOn = false;
    }

    /// <summary>
    /// This code btains the correct elements to implement a game level.  In order for it
    /// to be able to find the correct ones, it needs to be passed the level number in the
    /// form of an int.
    /// </summary>
    /// <param name="pLevel"></param>
    private void setLevelNumber(int pLevel, int pFrontCurtainImageNum)
    {

        //instantiate the correct map (piece of scenery)
        LoadMap(pLevel);
        
        //clearing the score in transit in case level has been replayed.
        scoreInTransferValid = false;
        // This repeats the reset LoadMap has already done; it is harmless, since both set the same
        // values.
        scoreInTransfer = 0;

        //SEPARATE LOGIC FOR CAMERA
        SetCameraLevelNum(pLevel);

        //SEPARATE LOGIC FOR COLLECTABLES
        SetCollectablesLevelNum(pLevel);

        //SEPARATE LOGIC FOR BACKGROUND
        SetBackgroundLevelNum(pLevel);

        //SEPARATE LOGIC FOR ELECTRIC ARCS
        SetArcsLevelNum(pLevel);
        
        //SEPARATE LOGIC FOR FINISH FLAG
        SetFlagLevelNum(pLevel);
        
        //telling the creatures what level it is and getting them to start moving.
        SetCreatureLevelNum(pLevel);
        
        // The curtains are set last so that every level object is in place before the opening
        // countdown starts.
        setCurtainsLevelNumber(pLevel, pFrontCurtainImageNum);

    }//end private void setLevelNumber()

    /// <summary>
    /// Close the curtains by setting the curtainClosing flag and the curtain animator.
    /// 
    /// REF: PopUpMenuButton and GameControl work together and the GameOver/LevelCompleted
    /// situations use Quit rather than MainMenu so we must not use the MainMenu functionality.
    /// 
    /// Use the curtains closing/closed flag functionality in GameControl.
    /// 
    /// NOTE: That it must be the GameControl object that operates the curtains open and closed
    ///       because eventually we will need the game control to load the new scene, change
    ///       the level number and only open the curtains when all the new objects are in place.
    ///       It won't always be like that but now we are patching it for level changes we should
    ///       make it specific for this circumstance.
    ///       
    ///   NOTE: It is strange that the curtains opening and closing process is demonstrated
    ///        on the way out of the game but not when the game is loaded.  I think it is because
    ///        any delays that create a 'loading of the application, setup, before any visuals appear'
    ///        result in missing the opening sequence.
    /// </summary>
    public void prepareCurtainsForClosing()
    {

        //Close them.
        CurtainControllerScript.Instance.initialiseCurtains(true, 1.0f, false, -1);

        //We don't know how days may pass between this occurring and the fact that the scene is
        //loaded, so we don't wish to hold the close curtain view further.
        holdCurtainsClosedFrameCount = 0;

        // Unlike the opening path, closing starts at once with no frame hold, since
        // holdCurtainsClosedFrameCount has just been set to 0.
        CurtainControllerScript.Instance.beginAnimating();

        // This flag stops Update from calling prepareCurtainsForClosing a second time when the
        // other key is pressed later.
        curtainsHaveStartedMovingOn = true;
        
    }//end prepareCurtainsForClosing()

    public bool haveCurtainsStartedMovingOff()
    {
        return curtainsHaveStartedMovingOff;
    }

    public bool haveCurtainsStartedMovingOn()
    {
        return curtainsHaveStartedMovingOn;
    }

    public bool areCurtainsCompleted()
    {
        // This is the signal Update waits on before it quits or changes scene, so both exit paths
        // depend on the curtain controller eventually reporting that every curtain is at its
        // target.
        return CurtainControllerScript.Instance.areAllCurtainsAtTarget();
    }

    //                          METHODS

    // Initialisation.
    void Start()
    {
        //these have already been done by the constructor, but they do no
        //harm being repeated here.
        gameIsOver = false;
        levelIsCompleted = false;
        totalGemsCollected = 0;
        // gameIsOver and levelIsCompleted are only ever set true after this, so each new scene
        // instance starts afresh from this reset.
        amountTransferred = 0;

        backButtonPressed = false;
        menuButtonPressed = false;
    }//end Start()

    // The 'Back' and 'Menu' buttons of the device are being watched for.  If either of
    //  them is pressed then the curtains will close.
    // Once closed the required level will be chosen and the game will be scene changed
    //  to it.
    // In the meantime MenuScript is watching the curtains and waiting to start them moving
    //  back when it can see that they have stopped closing.
    //
    // NOTE: When this occurs GameControl no longer does anything apart from provide
    //       access to the persistent variables when they are asked for.
    //       If they are not required, it does nothing.
    //       If they have been destroyed, it will do nothing and will not be called.
    //       If they have not been destroyed, continued calls to its methods will have
    //        no deleterious effect but will ensure the game scene's main script is not 
    //        destroyed at the end of each scene.
    void Update()
    {
        //If an Ad is currently showing, the device's main system still has control
        // and we need to leave things as they are on the current screen and return control
        // only when the Ad has finished.
        if ((!PersistentLocalScript.Instance.IsAdCurrentlyShowing()) && (!PersistentLocalScript.Instance.IsVideoCurrentlyShowing()))
        {
            //close sequence was changing score, so need to stop the control processing
            // taking control away while doing that.
            
            //If the 'hold curtains closed flag' is set, we've just started the scene and
            //we need to not show an opening sequence until any shuffling about of game objects
            //has had sufficient time to complete.
            if (holdCurtainsClosedFrameCount > 0)
            {
                // Counting down from 2 means the curtains start opening on the second unpaused
                // frame; frames spent while an ad or video is showing do not count.
                holdCurtainsClosedFrameCount--;
                if (holdCurtainsClosedFrameCount <= 0)
                {
                    // The curtain controller gets its go signal only here, when the count first
                    // reaches zero, and that happens once per hold.
                    CurtainControllerScript.Instance.beginAnimating();
                    curtainsHaveStartedMovingOff = true;
                }
            }

            //                  1) DETECT BUTTON PRESS

            //If menu button has not been pressed to trigger the return to the intro screen, we
            // will need to do some checks for it as well as checking the Back button
            if (menuButtonPressed == false)
            {
                // Menu quits the application rather than changing scene, once the closing curtains
                // have finished.
                if (Input.GetKeyDown(KeyCode.Menu))
                {
                    menuButtonPressed = true;

                    //We may have already begun to close curtains because the player has
                    //died and is going through the proper sequence via a link to a
                    //replay level button on the "GameOver" panel.
                    //In this case we do not need the following.
                    if (!haveCurtainsStartedMovingOn()){ prepareCurtainsForClosing(); }
                }
            }//end if (menuButtonPressed == false)
            else
            {
                // This keeps being checked every frame after Menu was pressed, so the quit happens
                // on the first frame the curtains report completion.
                if (areCurtainsCompleted())
                {
                    // Application.Quit does nothing in the editor, so the curtain check goes on
                    // being satisfied frame after frame there.
                    Application.Quit();
                }
            }//end else



            //If back button has been pressed to trigger the return to the intro screen, we
            // do not need to do the following.
            if (backButtonPressed == false)
            {
                // On Android, the device's Back key arrives as KeyCode.Escape.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // The return below skips the rest of this frame, so the completion check first
                    // runs on a later frame.
                    backButtonPressed = true;

                    //We may have already begun to close curtains because the player has
                    //died and is going through the proper sequence via a link to a
                    //replay level button on the "GameOver" panel.
                    //In this case we do not need the following.
                    if (!haveCurtainsStartedMovingOn()) { prepareCurtainsForClosing(); return; }
                }
            }//end if (backButtonPressed == false)
            else
            {
                //close sequence has been underway.  As it is done, transfer to
                // the IntroScreen scene.
                if (areCurtainsCompleted())
                { LevelEnd_UserWantsToGoToIntro(); }
            }//end else
            
        }//end if ((!PersistentLocalScript.Instance.IsAdCurrentlyShowing()) && (!PersistentLocalScript.Instance.IsVideoCurrentlyShowing()))

    }//end Update()


    /// <summary>
    /// CollectableController watches all the pieces of gold that belong to a given level
    /// and when each one is picked up CollectableController increments the local score with
    /// the value called from the individual collectable.  At each collect, it calls this function.
    /// The GameController calls the PersistentLocalScript increment function for the running score
    /// (which was present at level start).
    /// Calling that function ensures that the running score on the next level done screen has
    /// the correct total.
    /// 
    /// This function also ensures that the temporary scores in transfer variables are reset as well.
    /// 
    ///  NOTE: This code used to increment the score being returned to the PersistentLocalScript
    ///        when additional gold was picked up during the level.  The score being returned would
    ///        only show on the next level done screen and would not affect the team of the current
    ///        level done screen.  It was not being incremented 'live' because its only use was to
    ///        to be transferred to the high score if it transpired that it exceeded any of those 
    ///        scores.
    ///   NOTE: The script no longer has need of get/set accessors for current score as it is never
    ///         used outside of this script.
    ///   NOTE: The PersistentLocalScript watches for the addition to the running score and ensures that
    ///        it is displayed with the correct formatting.
    ///   NOTE:  The addition to and display of the running score is now compiled as the level is played.
    /// </summary>
    /// <param name="pAmount"></param>
    public void addScore(int pAmount)
    {
        // The value goes straight into the running score in PersistentLocalScript, so the score
        // grows as the level is played rather than at level end.
        PersistentLocalScript.Instance.AddToRunningScore(pAmount);
    }//end addScore()

    /// <summary>
    /// The first element of this function used to be in the code for addScore() but was separated
    /// out when the compilation to the running score at addScore() was shown to work.
    /// </summary>
    /// <param name="pVal"></param>
    public void addToFinalScoreForLevel(long pVal)
    { PersistentLocalScript.Instance.AddToRunningScore(pVal); }



    /// <summary>
    /// This function returns the total in the running score.
    /// REF: It is called by the LevelDone script MenuScript during the score tally up process.  It is first
    /// called only when the active scene is LevelDone since then the active camera is in a position
    /// that allows a view of the score.
    /// REF: At this time it is passed to the Persistent Script as +/- zero to ensure that the
    /// value that is there is displayed so the value is visible on the screen before it is transferred
    /// down to be added to the amassed score.  The scene change means that this variable in the
    /// Game Controller is no longer under the control of this code.
    /// Service call getTransferredScoreToZero is called to ensure that the variables that are used to control
    /// the transfers are reset.
    /// </summary>
    /// <returns></returns>
    public long getFinalScoreForLevel() { return PersistentLocalScript.Instance.GetCurrentScore(); }

    /// <summary>
    /// PersistentLocalScript needs to know if the score is already being transferred in order to
    /// allow the running total  to be reduced by the correct amount before it is added to the 
    /// persistent score variables and the display is adjusted accordingly.  For this to work
    /// it must be be advertised whether that score is in transfer or not.
    /// </summary>
    /// <returns></returns>
    public bool isTransferringScore() { return scoreInTransferValid; }
    
    /// <summary>
    /// PersistentLocalScript reduces the running score by the amount that has been allowed to 
    /// be transferred and then adjusts the displays accordingly to reflect the fact that the
    /// score is running until it is back to zero and the score still to be tallied is residing in
    /// the transferred score variable.
    /// In order to do that however, it needs access to the value that is to be transferred.
    /// </summary>
    /// <returns></returns>
    public long getScoreInTransfer() { return scoreInTransfer; }


    /// <summary>
    /// Scores are transferred from the the current score being amassed running score ONE DIGIT AT A TIME
    /// so that spectacularly high scores do not look unpleasant with a ten digits number 
    /// suddenly appearing all at once followed horrid delays in counting down to zero and the
    /// subsequent jarring transition to the low scores afterwards.
    /// ALTHOUGH THIS CODE TAKES EACH DIGIT ONE BY ONE, THIS IS NOT FRAMERATE SPEED DEPENDENT.
    /// The game service get/set/add accessors watch the processed number against its maximum of eight digits.  At the end
    /// of the eighth high-order number, the script gives up and takes the whole lot in the next
    /// => and on.
    /// NOTE: We need the first call to this call to initialise the correct allowable units to take
    /// from the score accumulated in the level.  After that it is concerned to modify that number
    /// so that the display shows a count-down to zero.
    /// </summary>
    /// <returns></returns>
    public long transferSomeScoreDuringLevelDone()
    {

        //nothing yet transferred during this processing loop.
        amountTransferred = 0;

        //if this is the first processing loop for the current level, need to mark
        //the final score taken from the current level as the amount to start the transfer.
        if (scoreInTransferValid == false)
        {
            // The whole current score is taken once as the amount to count down; later calls work
            // only on scoreInTransfer until LoadMap clears the valid flag.
            scoreInTransfer = PersistentLocalScript.Instance.GetCurrentScore();
            scoreInTransferValid = true;
        }

        //if the 'scoreInTransfer' is larger than the largest allowed unit, take some of
        // that unit.
        if (scoreInTransfer >= 10000000)
        {
            // Each call takes the largest power of ten not above what remains, capped at
            // 10,000,000. For example, 12,345 goes 10,000, then 1,000, 1,000, 100, 100, 100, 10,
            // 10, 10, 10, then five 1s, and reaches 0 after 15 calls.
            amountTransferred += 10000000;
        }
        else if (scoreInTransfer >= 1000000)
        {
            amountTransferred += 1000000;
        }
        else if (scoreInTransfer >= 100000)
        {
            amountTransferred += 100000;
        }
        else if (scoreInTransfer >= 10000)
        {
            amountTransferred += 10000;
        }
        else if (scoreInTransfer >= 1000)
        {
            amountTransferred += 1000;
        }
        else if (scoreInTransfer >= 100)
        {
            amountTransferred += 100;
        }
        else if (scoreInTransfer >= 10)
        {
            amountTransferred += 10;
        }
        else if (scoreInTransfer >= 1)
        {
            amountTransferred++;
        }

        //if we have taken some from the transferrable score, take it off that and increment
        // the score display by the same amount.
        if (amountTransferred > 0)
        {
            // scoreInTransfer never goes below zero, because the step taken is never larger than
            // what remains; once it reaches zero, every later call returns 0.
            scoreInTransfer -= amountTransferred;
        }
        
        //Return the value actually added to the score just now by calling return
        //on the variable holding that amount, rather than the amount that has
        //been or will be removed from the score to be transferred.
        return amountTransferred;

    }//end transferSomeScoreDuringLevelDone()

    /// <summary>
    /// Used to initialise the amountTransferred variable, so code using the variable
    /// knows that no score is being transferred during this frame update.
    /// </summary>
    public void setTransferredScoreToZero()
    {
        // Unlike transferSomeScoreDuringLevelDone, this leaves scoreInTransfer and its valid flag
        // untouched.
        amountTransferred = 0;   
    }

    /// <summary>
    /// MenuScript is interested in the moment by moment transferred score amounts,
    /// particularly that they are ZERO. Call service reports that amount.    
    /// </summary>
    /// <returns></returns>
    public long getAmountOfScoreLastTransferredDuringLevelDone()
    {
        return amountTransferred;
    }

    //                          INTERFACING : PUBLIC METHODS

    // increment total gems collected but cease doing this once the total
    //  has reached 3 gems.
    public void gemCollected(){
        //do not allow >3 gems this run
        if(totalGemsCollected < 3){
            // The count is capped at 3, so further calls after the third gem change nothing.
            totalGemsCollected++;
        }
    }

    // The total gems collected during a level is reported.
    public int getTotalGemsCollected(){
        return totalGemsCollected;
    }

    // have we gone to gameOver state ?  True if so.
    public bool isGameOverSetToTrue()
    {
        return gameIsOver;
    }

    // has the level been completed? True if so.
    public bool isLevelCompleteSetToTrue()
    {
        return levelIsCompleted;
    }


    #region LevelEndTransition

    /// <summary>
    /// In the process of closing curtains.
    /// UseCurtain controller object has eliminated any prefabs loaded during any level play and has loaded the
    /// overlay animations that are used on the game screen.
    /// </summary>
    public void LevelEnd_UserWantsToGoToIntro()
    {
        //This call tells the Persistent Script that we need to load the run of the mill,
        //everyday, standard Ad Interstitial unless we have completed all the levels
        //and are about to go to the the "Are you going to have a break in case you
        //finish us decidey" Ad screen.
        PersistentLocalScript.Instance.showAdIfRequired();
        
        //Tells the Persistent  Script that we are on this scene to exit to the Intro Screen.
        //It needs to do some chores in preparation for the transition, including whether
        //      to show an Ad.
        PersistentLocalScript.Instance.PrepareForQuitToIntro();

        //Load the Intro Screen
        SceneManager.LoadScene("IntroScreen");

    }//end LevelEnd_UserWantsToGoToIntro()


    /// <summary>
    /// In the process of closing curtains.
    /// UseCurtain controller object has eliminated any prefabs loaded during any level play and has loaded the
    /// overlay animations that are used on the game screen.
    /// </summary>
    public void LevelEnd_UserWantsToReplayLevel()
    {
        //This call tells the Persistent Script that we need to load the run of the mill,
        //everyday, standard Ad Interstitial unless we have completed all the levels
        //and are about to go to the the "Are you going to have a break in case you
        //finish us decidey" Ad screen.
        PersistentLocalScript.Instance.showAdIfRequired();

        //Tells the Persistent  Script that we are on this scene to replay the level
        //It needs to do some chores in preparation for the transition including
        // - resetting the game score and tallys for the level to zero
        //Service needs to know what the next level is.
        PersistentLocalScript.Instance.PrepareForReplayLevel();
        // Replaying reloads the same single game scene; LevelInitializer then reads the level
        // number back from PersistentLocalScript.
        SceneManager.LoadScene("Level01");

    }//end LevelEnd_UserWantsToReplayLevel()


    /// <summary>
    /// This function is passed the call
    /// when the game is completed, this function is not reached.  Instead this application
    /// is exitted back to the device.
    /// </summary>
    public void LevelEnd_UserWantsToPlayNextLevel()
    {
        //This call tells the Persistent Script that we need to load the run of the mill,
        //everyday, standard Ad Interstitial unless we have completed all the levels
        //and are about to go to the the "Are you going to have a break in case you
        //finish us decidey" Ad screen.
        PersistentLocalScript.Instance.showAdIfRequired();

        //start off assuming the loaded script will be the next level, not an Intro.
        bool loadingIntroScreen = false;

        //if local script is keeping track of current level numbers, 16 is the last one.
        if (PersistentLocalScript.Instance.GetSelectedLevelNumber() == 16)
        { loadingIntroScreen = true; }

        //Tells the Persistent Script that we on this scene and about to prepare for
        //an exit to Level01 scene again.
        //It needs to do some chores in preparation for the transition including
        // - adding the value cumulated in the level score to the running total for the game;
        // - copying the gem total for the level to the running total for gems;
        // - incrementing the level number in the local script by either 1 or to 16 if 17 has been passed.
        PersistentLocalScript.Instance.PrepareForNextLevel(totalGemsCollected);

        //Continue work that is not PersistentScript-dependent
        if (loadingIntroScreen)
        {

            //Load the intro screen scene.
            LevelEnd_UserWantsToGoToIntro();
        }
        else
        { 
            //Load Level Scene
            SceneManager.LoadScene("Level01");
        }

    }//end LevelEnd_UserWantsToPlayNextLevel()
    #endregion

    #region FlagReachedToLevelComplete

    // The game is over (the variable is set active and the Get... call reports
    //  the change to the level flag call).  As the Get... call has been called 
    //  the running score has been saved as the high score.
    // This function is called from the finish flag script.
    public void notifyGameOver()
    {
        //test is performed to avoid the attmpt being made more than once.
        if ((!gameIsOver)&&(!levelIsCompleted))
        {
            // This is skipped once the level has been completed, so a late finish-flag collision
            // cannot turn a completed level into a game over.
            gameIsOver = true;

            //Local script controls sound.
            PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.GAMEOVER_LOST, 1);

            //this is unsatisfactory as the score is being altered at first
            //detection of the event but the display is not updated until after
            //the display has tallied the score.
            PersistentLocalScript.Instance.CheckAndTransferScoreToHigh();

        }//if(!gameIsOver)
    }

    // the level has been completed (the variable is set active and the Get... call reports
    //  the change to the level flag call). 
    // This function is called from the finish flag script.
    public void notifyLevelCompleted()
    {
        // Unlike notifyGameOver, this does not check gameIsOver, so a level can still be marked
        // complete after game over, and the high-score check then runs a second time.
        if (!levelIsCompleted)
        {
            //to stop the attempt being made more than once.
            levelIsCompleted = true;

            //Local script controls sound.
            PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.LEVEL_COMPLETE, 1);

            //this is unsatisfactory as the score is being altered at first
            //detection of the event but the display is not updated until after
            //the display has tallied the score.
            PersistentLocalScript.Instance.CheckAndTransferScoreToHigh();

        }//if(!levelCompleted)
    }

    #endregion

}    //end public class GameControl : MonoBehaviour
