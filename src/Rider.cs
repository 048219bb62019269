/*
 * Shows the rider body sprite and tracks where the head sits in world space. RiderFrames is read
 * in blocks of four per character, each block holding the same four base poses, so the shown
 * sprite is the base pose plus 4 times the selected character. maintainAnimation maps the bike
 * flags to a base pose and briefly inserts pose 0 when switching between two non-standing poses;
 * it writes the sprite only when the pose changes. SetPositionAndRotation places the sprite and
 * recomputes the head position from the current frame's anchor, which getHeadXP and getHeadYP
 * return.
 */
using UnityEngine;

public class Rider : MonoBehaviour
{
    public static Rider Instance;

    public Sprite[] RiderFrames;
    /// <summary>
    /// Index into RiderFrames that is displayed; curBaseAnimFrame is the pose, 0 to 3, within a
    /// character block.
    /// </summary>
    private int curActualAnimFrame;
    private int curBaseAnimFrame;

    /// <summary>
    /// targetBaseAnimFrame is the pose waiting to appear after an intermediate pose 0, and
    /// timeToStayAsBetweenFrame is the time left on that intermediate pose.
    /// </summary>
    private int targetBaseAnimFrame;
    private int fromBaseAnimFrame;
    private static float ANIM_TRANSITION_TIME = 0.1f;
    private float timeToStayAsBetweenFrame;

    private int selectedCharacter;
    private float RelativeScale;

    /// <summary>
    /// Head anchor per sprite in sprite-local units, given in sixteenths; the same four values
    /// repeat for every block of four frames.
    /// </summary>
    private Vector3[] headAnchorPosWithinSprite;
    private Vector3 headActualPosition; //for exhaust fx effect, but also whoever else needs the head xp/yp

    public int getCurActualFrame()
    {
        return curActualAnimFrame;
    }

    public int getCurBaseFrame()
    {
        return curBaseAnimFrame;
    }

    public float getLocalAnchorForCurFrameHeadXP()
    {
        // Looking up by base pose gives the same anchor as the actual frame, because Awake repeats
        // the four anchors in every block; an out-of-range pose falls back to entry 0.
        int frm = getCurBaseFrame();
        if (frm < 0 || frm >= headAnchorPosWithinSprite.Length)
        {
            frm = 0;
        }

        return headAnchorPosWithinSprite[frm].x;
    }

    public float getLocalAnchorForCurFrameHeadYP()
    {
        int frm = getCurBaseFrame();
        if (frm < 0 || frm >= headAnchorPosWithinSprite.Length)
        {
            frm = 0;
        }

        return headAnchorPosWithinSprite[frm].y;
    }

    //before game starts - only 1 instance at most should exist
    void Awake()
    {
        if (Instance == null)
		{
			Instance = this;

        }
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

        if (Instance == this)
		{
            headAnchorPosWithinSprite = new Vector3[RiderFrames.Length];
            headActualPosition = new Vector3(0, 0, 0);
            //setup all frames for easily
            int endOfForRelativeFrames = RiderFrames.Length / 4;
            // Integer division drops a partial block: with 10 sprites, entries 0 to 7 are filled
            // and 8 and 9 keep the default zero vector.
            for (int i = 0; i < endOfForRelativeFrames; i++)
            {
                headAnchorPosWithinSprite[i * 4 + 0] = new Vector3(-0.5f / 16, 7.5f / 16);
                headAnchorPosWithinSprite[i * 4 + 1] = new Vector3(3.0f / 16, 6.375f / 16);
                headAnchorPosWithinSprite[i * 4 + 2] = new Vector3(-0.25f / 16, 12.5f / 16);
                headAnchorPosWithinSprite[i * 4 + 3] = new Vector3(3.75f / 16, 11.25f / 16);
            }

            selectedCharacter = 0; //the zeroeth rider is default
            if (PersistentLocalScript.Instance.IsRiderFemale())
            {
                selectedCharacter = 1; //the first rider (female) is on second position in the array
            }

            // Character 1 starts at sprite 4; with four or fewer sprites that index is out of
            // range, and the check below falls back to sprite 0.
            curActualAnimFrame = selectedCharacter * 4; //the next 4 frames (if less, out of bounds)
            curBaseAnimFrame = 0; //base animation frames are consistent w.r.t. each other, being: standing, inPost-Wheelie, wheelie, endo or fall
            if (curActualAnimFrame < 0)
            {
                curActualAnimFrame = 0;
            }
            if (curActualAnimFrame >= RiderFrames.Length)
            {
                curActualAnimFrame = 0;
            }

            // With target and current pose both 0, no transition is pending.
            targetBaseAnimFrame = 0;
            fromBaseAnimFrame = 0;
            timeToStayAsBetweenFrame = 0;
        }
    }

	// Use this for initialization
	void Start () 
	{
        // A relative scale of 1 keeps the rider at the master scale. The head position in
        // SetPositionAndRotation uses the master scale alone, which matches the sprite only while
        // this stays 1.
        RelativeScale = 1.0f;

        //master scale * relative scale
        Transform trans = GetComponent<Transform>();
        float masterScale = BikeMaster.Instance.GetMasterScale();
        masterScale *= RelativeScale;
        trans.localScale = new Vector3(masterScale, masterScale, 1);

        // Repeats the frame setup from Awake and shows the standing pose of the selected
        // character.
        curActualAnimFrame = selectedCharacter * 4;
        curBaseAnimFrame = 0;

        GetComponent<SpriteRenderer>().sprite = RiderFrames[curActualAnimFrame];
    }
	
	// Update is called once per frame
	void Update () 
	{
    	
	}

    public void SetPositionAndRotation(float xp, float yp, float angleDeg)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(xp, yp, trans.position.z);
        trans.rotation = Quaternion.Euler(new Vector3(0, 0, angleDeg));

        //for effects to respect the scaling, use these directly
        int curFrm = curActualAnimFrame;
        // Clamped like the index in maintainAnimation, so the anchor lookup stays inside the
        // array.
        if (curFrm < 0)
        {
            curFrm = 0;
        }
        if (curFrm >= RiderFrames.Length)
        {
            curFrm = 0;
        }
        // The anchor is scaled, rotated about z by the rider angle, then offset by the rider
        // position. For example, anchor (-0.5/16, 7.5/16) is (-0.03125, 0.46875); master scale 2
        // gives (-0.0625, 0.9375); 90 degrees turns that into (-0.9375, -0.0625), which is then
        // added to (xp, yp).
        headActualPosition.x = BikeMaster.Instance.GetMasterScale() * headAnchorPosWithinSprite[curFrm].x;
        headActualPosition.y = BikeMaster.Instance.GetMasterScale() * headAnchorPosWithinSprite[curFrm].y;
        headActualPosition.z = trans.position.z;

        headActualPosition = Quaternion.Euler(new Vector3(0, 0, angleDeg)) * headActualPosition;
        headActualPosition.x += xp;
        headActualPosition.y += yp;
    }

    public float getHeadXP()
    {
        return headActualPosition.x;
    }

    public float getHeadYP()
    {
        return headActualPosition.y;
    }

    public void maintainAnimation(bool bikeAccelerating, bool bikeWheelie, bool bikeEndo)
    {
        // Later checks overwrite earlier ones, so the priority is endo, then wheelie, then
        // accelerating, and stand when no flag is set.
        int fromOrTargetBaseAnimFrame = 0; //stand
        if (bikeAccelerating)
        {
            fromOrTargetBaseAnimFrame = 1; //skind down, given here is only the post-wheelie kind-down
        }
        if (bikeWheelie)
        {
            fromOrTargetBaseAnimFrame = 2; //in the air
        }
        if (bikeEndo)
        {
            fromOrTargetBaseAnimFrame = 3; //in the air, turned around
        }

        // While the wanted pose equals the shown one, nothing changes, including the sprite.
        if (fromOrTargetBaseAnimFrame != curBaseAnimFrame)
        {
            // A transition is pending: pose 0 stays until the summed deltaTime reaches
            // ANIM_TRANSITION_TIME, then the wanted pose appears. For example, going from wheelie
            // to accelerating at 60 frames per second shows pose 0 for about six calls before pose
            // 1.
            if( fromOrTargetBaseAnimFrame == targetBaseAnimFrame)
            {
                //has to stay in "from frame" for a min number of secs
                timeToStayAsBetweenFrame -= Time.deltaTime;
                if (timeToStayAsBetweenFrame <= 0)
                {
                    //transition displayed for min amount of secs
                    //now start going continue to the transition
                    this.fromBaseAnimFrame = fromOrTargetBaseAnimFrame;
                    this.targetBaseAnimFrame = fromOrTargetBaseAnimFrame;
                    this.timeToStayAsBetweenFrame = 0;
                    curBaseAnimFrame = fromOrTargetBaseAnimFrame;
                }
            }
            else
            {
                //got new pressed key
                if (fromOrTargetBaseAnimFrame == 0)
                {
                    // Returning to stand is immediate and leaves any pending target unchanged.
                    curBaseAnimFrame = fromOrTargetBaseAnimFrame;
                }
                else if (fromOrTargetBaseAnimFrame == 1)
                {
                    //accelerating
                    if (curBaseAnimFrame == 0)
                    {
                        // From standing, a pose is entered directly, with no intermediate frame
                        // and without touching targetBaseAnimFrame. If that old target later
                        // equals the wanted pose, the countdown branch above runs with its timer
                        // already at 0 and switches at once.
                        curBaseAnimFrame = fromOrTargetBaseAnimFrame;
                    }
                    else if (curBaseAnimFrame == 2)
                    {
                        fromBaseAnimFrame = 2;
                        targetBaseAnimFrame = 1;
                        curBaseAnimFrame = 0;
                        // Switching between two non-standing poses first shows pose 0 for
                        // ANIM_TRANSITION_TIME seconds.
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                    else if (curBaseAnimFrame == 3)
                    {
                        fromBaseAnimFrame = 2;
                        targetBaseAnimFrame = 1;
                        curBaseAnimFrame = 0;
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                }
                else if (fromOrTargetBaseAnimFrame == 2)
                {
                    //wheelieing
                    if (curBaseAnimFrame == 0)
                    {
                        curBaseAnimFrame = fromOrTargetBaseAnimFrame;
                    }
                    else if (curBaseAnimFrame == 1)
                    {
                        fromBaseAnimFrame = 1;
                        targetBaseAnimFrame = 2;
                        curBaseAnimFrame = 0;
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                    else if (curBaseAnimFrame == 3)
                    {
                        fromBaseAnimFrame = 1;
                        targetBaseAnimFrame = 3;
                        curBaseAnimFrame = 0;
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                }
                else if (fromOrTargetBaseAnimFrame == 3)
                {
                    //endoing
                    if (curBaseAnimFrame == 0)
                    {
                        curBaseAnimFrame = fromOrTargetBaseAnimFrame;
                    }
                    else if (curBaseAnimFrame == 1)
                    {
                        fromBaseAnimFrame = 1;
                        targetBaseAnimFrame = 3;
                        curBaseAnimFrame = 0;
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                    else if (curBaseAnimFrame == 2)
                    {
                        fromBaseAnimFrame = 2;
                        targetBaseAnimFrame = 3;
                        curBaseAnimFrame = 0;
                        timeToStayAsBetweenFrame = ANIM_TRANSITION_TIME;
                    }
                }
            }

            //actual frame no. after selection of clothes, selected frame+selected character
            int actualNewCurFrame = curBaseAnimFrame + selectedCharacter * 4;
            if (actualNewCurFrame < 0)
            {
                actualNewCurFrame = 0;
            }
            if (actualNewCurFrame >= RiderFrames.Length)
            {
                actualNewCurFrame = 0;
            }
            curActualAnimFrame = actualNewCurFrame;
            GetComponent<SpriteRenderer>().sprite = RiderFrames[curActualAnimFrame];
        }
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    public void disableRider()
    {
        this.gameObject.SetActive(false);
    }
}
