/*
 * Drives the sprite of a single rider head. setPosition scales, places and rotates it, then calls
 * setHeadImage, which picks a frame and advances the blink and acceleration timers by
 * Time.deltaTime. These timers only move forward when setPosition or setHeadImage is called,
 * because Update is empty. notifyBatteryCollected and notifyAccelStatus only set flags that
 * setHeadImage reads on its next call. Frames are chosen in priority order: level end, aerial,
 * accelerated, moving, then the idle blink cycle, with an offset of 8 for the female frame set.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
    /// <summary>
    /// Points to the first Head that ran Awake; later copies are destroyed there, so callers reach
    /// the head through this field.
    /// </summary>
    public static Head Instance;

    private Vector2 position;
    private float localRotation;
    /// <summary>
    /// Rotation sent to the transform. Nothing here changes localRotation from 0, so this equals
    /// the rider rotation passed to setPosition.
    /// </summary>
    private float completeRotation;

    /// <summary>
    /// Indexed by HEAD_FRAMES values: 0 to 7 for the default rider and 8 to 15 for the female
    /// rider, so the assigned sprites must follow the enum order.
    /// </summary>
    public Sprite[] HeadAnimFrames;

    /// <summary>
    /// Blink state: timeTillBlink counts idle time before a blink, blinkStep walks 1 to 4 through
    /// one blink, and timeTillBlinkFrameChange times each step.
    /// </summary>
    private float timeTillBlink;
    private bool isBlinking;
    private int blinkStep;
    private float timeTillBlinkFrameChange;
    private enum HEAD_FRAMES
    {
	    STATIONARY_FRAME_1, //0
        STATIONARY_FRAME_2, //1
        MOVING_STANDARD_FRAME, //2
        BLINK_1, //3
        BLINK_2, //4
        SHOCKED, //5
        ACCELERATED, //6
        LEVEL_DONE, //7
    };
    private bool isMoving;
    private bool isInAir;
    private bool isAccelerated;
    private float timeTillAccelEnds;
    private bool isCompleted;


    void Awake()
    {
        //before game starts - only 1 instance at most should exist
        if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

        //done once (for this instance)
		if (Instance == this)
		{
            // Only the surviving instance resets its data; a duplicate still reaches this block
            // after Destroy is requested, so it is filtered by the check above.
            position = new Vector2(0, 0);
            localRotation = 0;
            completeRotation = 0;
        }
    }

    void Start()
    {
        timeTillBlink = Random.Range(4.0f, 10.0f);
        isBlinking = false;
        blinkStep = 0;
        timeTillBlinkFrameChange = 0.5f;
        isMoving = false;
        isInAir = false;
        isAccelerated = false;
        timeTillAccelEnds = 1.0f;
        isCompleted = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void notifyBatteryCollected()
    {
        isAccelerated = true;
        // A second battery resets the timer to 2 seconds rather than adding to what remains.
        timeTillAccelEnds = 2.0f;
    }

    public void notifyAccelStatus(bool accel)
    {
        isMoving = accel;
    }

    public void setHeadImage()
    {
        int headImageType = 0; //standard frame

        if (Frame.Instance.isAtEnd())
        {
            // Level end overrides every other state, and since this branch skips the timer code,
            // the acceleration timer stops counting once the end is reached.
            isCompleted = true;
            headImageType = (int)HEAD_FRAMES.LEVEL_DONE; //level done frame
            isBlinking = false;
        }
        else
        {
            if (isAccelerated)
            {
                timeTillAccelEnds -= Time.deltaTime;
                if (timeTillAccelEnds <= 0)
                {
                    timeTillAccelEnds = 0;
                    // Once the 2 seconds are used up the flag clears, letting the moving or idle
                    // frames show on this same call.
                    isAccelerated = false;
                }
            }

            // The order of this chain sets priority, so an aerial shows the shocked face even
            // while accelerated or moving. Each non-idle branch cancels a blink in progress but
            // leaves timeTillBlink as it was, so the idle countdown later resumes from that value.
            if (Frame.Instance.isPerformingAerial())
            {
                headImageType = (int)HEAD_FRAMES.SHOCKED; //shocked frame
                isBlinking = false;
            }
            else if (isAccelerated)
            {
                headImageType = (int)HEAD_FRAMES.ACCELERATED; //accelerated frame
                isBlinking = false;
            }
            else if (isMoving)
            {
                headImageType = (int)HEAD_FRAMES.MOVING_STANDARD_FRAME; //moving standard frame
                isBlinking = false;
            }
            else
            {
                if (!isBlinking)
                {
                    headImageType = (int)HEAD_FRAMES.STATIONARY_FRAME_1;

                    timeTillBlink -= Time.deltaTime;
                    if (timeTillBlink < 0)
                    {
                        timeTillBlink = Random.Range(4.0f, 10.0f);
                        isBlinking = true;
                        blinkStep = 1;
                        // Step 1 shows BLINK_1 for 0.2 seconds.
                        timeTillBlinkFrameChange = 0.2f; //close eyes quickly
                    }
                }
                else
                {
                    timeTillBlinkFrameChange -= Time.deltaTime;
                    if (timeTillBlinkFrameChange < 0)
                    {
                        // Adding instead of setting keeps the overshoot: a timer at -0.03 becomes
                        // 0.17, so steps stay about 0.2 seconds apart at any frame rate.
                        timeTillBlinkFrameChange += 0.2f; //open/close eyes quickly
                        blinkStep++;

                        if (blinkStep == 2)
                        {
                            // Step 2 shows BLINK_2 for a random 0.5 to 1.0 seconds instead of 0.2;
                            // step 3 then shows BLINK_1 again for 0.2 seconds.
                            timeTillBlinkFrameChange = Random.Range(0.5f, 1.0f); //do not open eyes immediately
                        }

                        if (blinkStep == 4)
                        {
                            // Step 4 ends the blink, so the check below shows STATIONARY_FRAME_1
                            // on this same call and a new 4 to 10 second wait begins.
                            isBlinking = false; //done with blink, is changed at next frame
                            timeTillBlink = Random.Range(4.0f, 10.0f);
                        }
                    }

                    if (isBlinking)
                    {
                        if (blinkStep == 1)
                        {
                            headImageType = (int)HEAD_FRAMES.BLINK_1;
                        }
                        else if (blinkStep == 2)
                        {
                            headImageType = (int)HEAD_FRAMES.BLINK_2;
                        }
                        else
                        {
                            headImageType = (int)HEAD_FRAMES.BLINK_1; //after eyes open again
                        }
                    }
                    else
                    {
                        headImageType = (int)HEAD_FRAMES.STATIONARY_FRAME_1; //no longer blinking
                    }
                }
            }
        }

        //for artistic consistency, the female rider has its own set of frames
        if (PersistentLocalScript.Instance.IsRiderFemale())
        {
            // Female frames sit 8 slots later; for example, SHOCKED 5 becomes 13.
            headImageType += 8;
        }

        // An index outside the array, such as a female frame when fewer than 16 sprites are
        // assigned, leaves the previous sprite in place.
        if (headImageType >= 0 && headImageType < HeadAnimFrames.Length)
        {
            GetComponent<SpriteRenderer>().sprite = HeadAnimFrames[headImageType];
        }
    }

    public void setPosition(float xp, float yp, float riderRotation)
    {
        Transform trans = GetComponent<Transform>();

        float masterScale = BikeMaster.Instance.GetMasterScale();
        // The master scale is reapplied on every call, so a change to it shows on the next
        // placement.
        trans.localScale = new Vector3(masterScale, masterScale, 1);

        trans.position = new Vector3(xp, yp, trans.position.z);

        //fx_rot=rot_local+rider_rot
        completeRotation = localRotation + riderRotation;
        trans.rotation = Quaternion.Euler(new Vector3(0, 0, completeRotation));

        // Image choice runs last, so each placement also advances the blink and acceleration
        // timers by one frame of deltaTime.
        setHeadImage();
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    public void disableHead()
    {
        this.gameObject.SetActive(false);
    }
}
