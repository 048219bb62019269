/*
 * Draws one electric arc item of a level and acts as its hazard. receiveData stores the item's
 * position offset by half a unit, its level, its map index and the shared timer, then activates
 * and draws it. The controller keeps refreshing the timer, and Update redraws each frame.
 * setRenderDetails gets the item's arc stage from LevelSpecifics, picks a top-node, bottom-node or
 * arc frame, and resizes the capsule collider to match. It also plays warning or switch-on sounds
 * when a bottom node changes stage in view. A trigger contact with a collider whose material has
 * friction 1 and bounciness 0 tells BikeMaster to explode.
 */
using UnityEngine;

public class ElectricArcScript : MonoBehaviour
{



  

    // variables for rendering frame number

    public enum ELECTRIC_FRAMES
    {
        /// <summary>
        /// Each value is an index into availableFrames and, multiplied by four, the start of that
        /// frame's entry in CAPSULE_OFFSET_SIZE.
        /// </summary>
        TOP_GREEN = 0, TOP_ORANGE = 1, TOP_RED = 2, TOP_RED_ON = 3,
        ARC_ON_1 = 4, ARC_ON_2 = 5, ARC_ON_3 = 6, ARC_ON_4 = 7,
        BTM_GREEN = 8, BTM_ORANGE = 9, BTM_RED = 10, BTM_RED_ON = 11,
    }

    public Sprite[] availableFrames;



    // state variables
    private float mapXp;
    /// <summary>
    /// Centre of the map cell (map y plus 0.5); the controller compares it against its row bounds.
    /// </summary>
    private float mapYp;
    
    private bool elementActivated;
    private bool elementHidden;

    private int levelNum;
    private int indexInMap;

  /// <summary>
  /// Seconds between random picks of the arc frame while the arc is on.
  /// </summary>
  private static float TIME_BETWEEN_RANDOM_ARC_SWITCH = 0.15f;

  private float timeCountCurrent;
  private float timeTillRandomArcSwitch;
  /// <summary>
  /// A value of -1 forces a fresh pick on the next arc-on frame; receiveData resets it.
  /// </summary>
  private int lastRandomArcImage;

  /// <summary>
  /// Frame drawn last time. It is -1 after activation, so the first frame drawn never plays a
  /// sound.
  /// </summary>
  private int prevImageNum;


  /// <summary>
  /// Four floats per frame in ELECTRIC_FRAMES order: collider offset x, offset y, width and height.
  /// Twelve frames give 48 entries.
  /// </summary>
  private static float[] CAPSULE_OFFSET_SIZE = { 0f, -0.26f, 0.34f, 0.32f, 0f, -0.26f, 0.34f, 0.32f, 0f, -0.26f, 0.34f, 0.32f, 0f, -0.28f, 0.36f, 0.39f, 0f, 0f, 0.36f, 1f, 0f, 0f, 0.49f, 1f, 0f, 0f, 0.36f, 1f, 0f, 0f, 0.49f, 1f, 0f, -0.28f, 0.34f, 0.33f, 0f, -0.28f, 0.34f, 0.33f, 0f, -0.28f, 0.34f, 0.33f, 0f, 0f, 0.36f, 1f };




    // Use this for initialization
    void Awake()
    {
     
    }



    public void deactivateArcElement()
    {
        gameObject.SetActive(false);
        elementActivated = false;
    }

    public float getYp()
    {
        return mapYp;
    }

    public int getIndexInMap()
    {
        return indexInMap;
    }

    /// <summary>
    /// Acts only on the inactive-to-active change, so repeated calls don't reset prevImageNum.
    /// </summary>
    public void activateArcElement()
    {
      if (!elementActivated)
      {
        gameObject.SetActive(true);
        elementActivated = true;

        prevImageNum = -1;
      }
    }

    public bool isArcActivated()
    {
        return elementActivated;
    }

    public void receiveTimerCount(float pTime)
    {
        timeCountCurrent = pTime;
    }


    private int workOutRenderImage()
    {
        // Stage 3 selects the on frame, 1 and 2 select the warning frames, and any other value
        // falls back to green. Items that are neither top nor bottom nodes are the arc itself and
        // return -1 unless the stage is 3.
        int arcStage =  LevelSpecifics.CalcArcStage(LevelSpecifics.getArcItemTimerType(levelNum, indexInMap), LevelSpecifics.getArcItemTimerShift(levelNum, indexInMap), timeCountCurrent);

        if (LevelSpecifics.isArcItemTopNode(levelNum, indexInMap))
        {
            if (arcStage == 3)
            {
                return (int)ELECTRIC_FRAMES.TOP_RED_ON;
            }
            if (arcStage == 1)
            {
                return (int)ELECTRIC_FRAMES.TOP_ORANGE;
            }
            if (arcStage == 2)
            {
                return (int)ELECTRIC_FRAMES.TOP_RED;
            }
            return (int)ELECTRIC_FRAMES.TOP_GREEN;
        }
        else if (LevelSpecifics.isArcItemBtmNode(levelNum, indexInMap))
        {
            if (arcStage == 3)
            {
                return (int)ELECTRIC_FRAMES.BTM_RED_ON;
            }
            if (arcStage == 1)
            {
                return (int)ELECTRIC_FRAMES.BTM_ORANGE;
            }
            if (arcStage == 2)
            {
                return (int)ELECTRIC_FRAMES.BTM_RED;
            }
            return (int)ELECTRIC_FRAMES.BTM_GREEN;
        }
        else
        {
            if (arcStage == 3)
            {
          // Just randomiseing it now and its neat and much more efficient

                timeTillRandomArcSwitch -= Time.deltaTime;
                // Counts down by frame time only while the arc is on. Each time it expires, or
                // when no image has been picked yet, a new random arc frame is chosen.
                if ((timeTillRandomArcSwitch <= 0f) || (lastRandomArcImage < 0))
                {
                    timeTillRandomArcSwitch = TIME_BETWEEN_RANDOM_ARC_SWITCH;
                    // A float in [0, 3.99] floored gives 0 to 3, clamped again, then shifted onto
                    // ARC_ON_1 to ARC_ON_4.
                    int rndVal = (int)Mathf.Floor(UnityEngine.Random.Range(0f,3.99f));
                    if (rndVal < 0) rndVal = 0;
                    if (rndVal > 3) rndVal = 3;
                    rndVal += (int)ELECTRIC_FRAMES.ARC_ON_1;

                    lastRandomArcImage = rndVal;
                }
                return lastRandomArcImage;
            }
            return -1;
        }

    }

    public void setRenderDetails()
    {
        Transform myTrans = GetComponent<Transform>();

        int frameNum = workOutRenderImage();
        // A value of -1 moves the object to x = -1000 rather than disabling it, so Update keeps
        // running and can bring it back when the stage returns to 3.
        if (frameNum < 0)
        {
            myTrans.position = new Vector3(-1000f, mapYp, myTrans.position.z);
        }
        else
        {

            if ((frameNum >= 0) && (frameNum < availableFrames.Length))
            {
                myTrans.position = new Vector3(mapXp, mapYp, myTrans.position.z);

                SpriteRenderer mySR = GetComponent<SpriteRenderer>();

                // Sound plays only when a bottom node changes to a non-green frame after its first
                // drawn frame: ARC_WARN for orange, ARC_WARN at pitch 1.5 for red, and ARC_ON for
                // red-on.
                if ((prevImageNum != -1) && (LevelSpecifics.isArcItemBtmNode(levelNum, indexInMap)) && (prevImageNum != frameNum) && (frameNum != (int)ELECTRIC_FRAMES.BTM_GREEN))
                {
                    int soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ARC_WARN;
                    float soundPitch = 1f;
                    if (frameNum == (int)ELECTRIC_FRAMES.BTM_RED_ON)
                    {
                        soundNumber = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ARC_ON;
                    }

                  if (frameNum == (int)ELECTRIC_FRAMES.BTM_RED)
                  {
                    soundPitch = 1.5f;
                  }

                  // Audible band runs from 2 units below the view's bottom edge to its top edge,
                  // both offset by camera y, and Frame must allow moving-object sounds.
                  if ((mapYp >= (CameraPlacement.Instance.getViewBottomEdge() - 2f + CameraPlacement.Instance.getCameraYPos())) && (mapYp <= (CameraPlacement.Instance.getViewTopEdge() + CameraPlacement.Instance.getCameraYPos())) && (Frame.Instance.shouldMovingObjectSoundsPlay()))
                    {
                        PersistentLocalScript.Instance.PlayOneShotSound(soundNumber, soundPitch);
                    }

                }


                mySR.sprite = availableFrames[frameNum];
                prevImageNum = frameNum;


                // box collider now - is in both images. Important to adjust so support usage of default Unity physics, but not needed if my own physics used

                CapsuleCollider2D myCap2D = GetComponent<CapsuleCollider2D>();

                // Example: frame BTM_RED (10) reads entries 40 to 43.
                int srcRef = frameNum * 4;

                float capOffx = CAPSULE_OFFSET_SIZE[srcRef];
                float capOffy = CAPSULE_OFFSET_SIZE[srcRef + 1];
                float capsWid = CAPSULE_OFFSET_SIZE[srcRef + 2];
                float capsLen = CAPSULE_OFFSET_SIZE[srcRef + 3];

                myCap2D.offset = new Vector2(capOffx, capOffy);
                myCap2D.size = new Vector2(capsWid, capsLen);


            }
        }

    }
   



    public void receiveData(float pXP, float pYP, int pLevelNum, int pIndexInMap, float pTime)
    {
        // The half-unit offset places the element at the centre of its map cell; the controller's
        // row test uses this offset y.
        mapXp = pXP + 0.5f;
        mapYp = pYP + 0.5f;
        levelNum = pLevelNum;
        indexInMap = pIndexInMap;
        timeCountCurrent = pTime;
        // A zero countdown and a -1 image make the first arc-on frame pick a random image at once.
        timeTillRandomArcSwitch = 0f;
        lastRandomArcImage = -1;

        activateArcElement();
        setRenderDetails();
    }





    void Update()
    {

        if (isArcActivated())
        {
            setRenderDetails();
        }

    }


  /// <summary>
  /// The bike's collider is recognised only by its physics material: friction exactly 1 and
  /// bounciness exactly 0.
  /// </summary>
  public void OnTriggerEnter2D(Collider2D collision)
  {
    if ((collision != null) && (collision.sharedMaterial != null) && (collision.sharedMaterial.friction == 1f) && (collision.sharedMaterial.bounciness == 0f))
    {
      BikeMaster.Instance.notifyShouldBeExploding();
    }
  }

}
