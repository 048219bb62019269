using UnityEngine;

public class BikeMaster : MonoBehaviour
{
    public static BikeMaster Instance = null;

    /// <summary>
    /// Scale to use for all bike components
    /// </summary>
    private static float BIKE_MASTER_SCALE = 0.75f;

 


    private Rigidbody2D rb2d = null;
    /// <summary>
    /// screen width in Unity Units
    /// </summary>
    private float ScreenWidthUnits;

    /// <summary>
    /// screen height in Unity Units
    /// </summary>
    private float ScreenHeightUnits;

    /// <summary>
    /// x and y coords of central pos of frame
    /// should correlate with col vector element 0,3 of 4x4 matrix for transform.matrix for the frame
    /// called FrameCentrePos to match other vars like _XYOffsetRequiredByWheelChange
    /// </summary>
    private Vector2 FrameCentrePos;

    //these are accessed multiple times each render tick so simply create them once to avoid churning the gc
    private Vector3 ShockTopPos;
    private Vector3 SpringTopPos;
    private Vector2 FrontWheelCentrePos;
    private Vector2 RearWheelCentrePos;
    private Vector2 RiderPos;
    private Vector2 DynamiteTopPos;
    private Vector2 DynamiteBtmPos;
    private Vector2 FuseTopPos;
    private Vector2 FuseBtmPos;
    private Vector2 FuseSparksPos;


    /// <summary>
    /// offset into the wheel hole of the shock top when we have std sized shock
    /// </summary>
    private Vector2 ShockTopAnchor_StdOffsetFromFrameCentre;

    /// <summary>
    /// offset into the wheel hole of the spring top when we have std size spring
    /// </summary>
    private Vector2 SpringTopAnchor_StdOffsetFromFrameCentre;


    /// <summary>
    /// the std offset from ip frame centre to rider centre which is anchored at the saddle bolt
    /// viewed side on (and yes it gets measured along the long axis of the sprite)
    /// </summary>
    private Vector2 Rider_StdOffsetFromFrameCentre;

    /// <summary>
    /// get set in LateUpdate and used next update as the offset to apply for this update to move the frame
    /// down by exactly the amount required to maintain both wheel hubs at correct y relative below frame centre
    /// </summary>
    private Vector3 XYOffsetRequiredByWheelChange;

    /// <summary>
    /// holds the x,y coords of centre of frame and front and rear wheels when first reach level end or game over
    /// </summary>
    private Vector3 FramePositionOnLevelDoneOrGameOver;
    private Vector3 FrontWheelPositionOnLevelDoneOrGameOver;
    private Vector3 RearWheelPositionOnLevelDoneOrGameOver;

    /// <summary>
    /// x and y coords of rider head centre when rotation is zero based on std 256x256 size of head sprite
    /// fairly straightforward calculation at the moment even though it has to get multiplied by rotation matrix every updae thereafter
    /// </summary>
    private Vector2 HeadLocalPositionWithinStdSizeSprite;

 

    /// <summary>
    /// the values we already know the bike is set up with
    /// </summary>
    private int CurrentWheelType;
    private int CurrentFrameType;
    private int CurrentSpringType;
    private int CurrentShockType;

    /// <summary>
    /// the values we have toggled the player options to
    /// </summary>
    private int ReqdWheelType;
    private int ReqdFrameType;
    private int ReqdSpringType;
    private int ReqdShockType;

    /// <summary>
    /// number of seconds that each of the first 24 fuse frames lasts
    /// </summary>
    private float fuseStepTime;

    /// <summary>
    /// number of seconds that each of the last 8 fuse frames lasts
    /// </summary>
    private float dynamiteStepTime;

    /// <summary>
    /// total time elapsed - used to calc fuse and dynamite
    /// </summary>
    private float totalTimeElapsed = 0f;

    /// <summary>
    /// the number of fuse frames we have
    /// </summary>
    private int fuseTotalFrames;

    /// <summary>
    /// the number of dynamite frames we have
    /// </summary>
    private int dynamiteTotalFrames;

    /// <summary>
    /// the max time we can go for a given level with the fuse (includes the time the dynamite wicks)
    /// </summary>
    private float maxFuseTime;

    /// <summary>
    /// true if the bike should explode
    /// flips to true when the fuse and dynamite time has run out or the bike crashes at too steep an angle
    /// </summary>
    private bool shouldBeExploding;

 

    /// <summary>
    /// Keeps one BikeMaster alive; a duplicate destroys its own GameObject and skips all of the
    /// set-up below, so only the surviving instance gets its fields initialised.
    /// </summary>
    private void Awake()
    {
        //ensure singleton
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
            totalTimeElapsed = 0;
            fuseTotalFrames = 24;
            dynamiteTotalFrames = 8;
            fuseStepTime = 2.0f;
            dynamiteStepTime = 0.2f;
            // Total fuse budget in seconds: 24 frames * 2.0 s + 8 frames * 0.2 s = 48 + 1.6 = 49.6
            // s. It must stay in step with the frame counts and step times above, since the bar
            // colour and remaining time are both measured against it.
            maxFuseTime = ((float)fuseTotalFrames * fuseStepTime) + ((float)dynamiteTotalFrames * dynamiteStepTime);

            FrameCentrePos = new Vector2(0f, 0f);

   

            ShockTopPos = new Vector3(0f, 0f, 0f);
            SpringTopPos = new Vector3(0f, 0f, 0f);
            FrontWheelCentrePos = new Vector2(0f, 0f);
            RearWheelCentrePos = new Vector2(0f, 0f);
            RiderPos = new Vector2(0f, 0f);
            DynamiteTopPos = new Vector2(0f, 0f);
            DynamiteBtmPos = new Vector2(0f, 0f);
            FuseTopPos = new Vector2(0f, 0f);
            FuseBtmPos = new Vector2(0f, 0f);
            FuseSparksPos = new Vector2(0f, 0f);
          

            FramePositionOnLevelDoneOrGameOver = new Vector2(0f, 0f);



            // Anchor offsets are in unscaled units and are multiplied by BIKE_MASTER_SCALE every
            // LateUpdate. For example the shock top x becomes 0.421875 * 0.75 = 0.31640625 before
            // rotation.
            ShockTopAnchor_StdOffsetFromFrameCentre = new Vector2(0.421875f, -0.125f);
            SpringTopAnchor_StdOffsetFromFrameCentre = new Vector2(-0.3125f, -0.0234375f);
            Rider_StdOffsetFromFrameCentre = new Vector2(0.0f, 0.3125f);

            FramePositionOnLevelDoneOrGameOver = new Vector3(0f, 0f, 0f);
            FrontWheelPositionOnLevelDoneOrGameOver = new Vector3(0f, 0f, 0f);
            RearWheelPositionOnLevelDoneOrGameOver = new Vector3(0f, 0f, 0f);

            XYOffsetRequiredByWheelChange = new Vector3(0f, 0f, 0f);

            HeadLocalPositionWithinStdSizeSprite = new Vector2(0f, 0f);

        

            // -1 means no part applied yet, so the first LateUpdate always sees Reqd != Current
            // and pushes the saved choice onto the bike.
            CurrentWheelType = -1;
            CurrentFrameType = -1;
            CurrentSpringType = -1;
            CurrentShockType = -1;

           

            shouldBeExploding = false;


        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Saved part choices are read here; the first LateUpdate then applies them through the
        // maintain* methods.
        FrameCentrePos = new Vector2(0f, CameraPlacement.MAP_BOTTOM_GROUND_ROW_POSITION + 2.0f);
        ReqdWheelType = PersistentLocalScript.Instance.GetBikeWheelType();
        ReqdFrameType = PersistentLocalScript.Instance.GetBikeFrameType();
        ReqdSpringType = PersistentLocalScript.Instance.GetBikeSpringType();
        ReqdShockType = PersistentLocalScript.Instance.GetBikeShockType();
        ScreenWidthUnits = CameraPlacement.Instance.getViewVisibleWidthUnits();
        ScreenHeightUnits = CameraPlacement.Instance.getViewHeightUnits();
        rb2d = GetComponent<Rigidbody2D>();

        // Computed here so the head collider anchor is valid before the first LateUpdate; it is
        // recomputed every LateUpdate as the rider frame changes.
        HeadLocalPositionWithinStdSizeSprite.x = Rider_StdOffsetFromFrameCentre.x + Rider.Instance.getLocalAnchorForCurFrameHeadXP();
        HeadLocalPositionWithinStdSizeSprite.y = Rider_StdOffsetFromFrameCentre.y + Rider.Instance.getLocalAnchorForCurFrameHeadYP();


    }

    // Update is called once per frame
    void Update()
    {

    }//update

    /// <summary>
    /// Switches the current frame sprite if the player has elected to change the frame
    /// Called from LateUpdate
    /// </summary>
    private void maintainFrameType()
    {

        // A pending change is never applied mid-aerial; ReqdFrameType stays different, so the swap
        // simply happens on the first LateUpdate after the aerial ends. The shock, spring and
        // wheel follow the same rule.
        if ((ReqdFrameType != CurrentFrameType) && (!Frame.Instance.isPerformingAerial()))
        {
            Frame.Instance.setFrameImage(ReqdFrameType);
            CurrentFrameType = ReqdFrameType;
        }

    }//maintainFrameType

    /// <summary>
    /// Switches the current shock sprite if the player has elected to change the shock
    /// and applies the shock's damping and frequency to the front wheel joint
    /// Called from LateUpdate
    /// </summary>
    private void maintainShockType()
    {

        if ((ReqdShockType != CurrentShockType) && (!Frame.Instance.isPerformingAerial()))
        {
            Shock.Instance.setShockImage(ReqdShockType);
            CurrentShockType = ReqdShockType;
            // Joint parameters are only pushed when the type actually changes, not every frame.
            Frame.Instance.setFrontWheelJointParams(BikeConfigInfo.getShockDampenFactor(CurrentShockType), BikeConfigInfo.getShockFrequencyFactor(CurrentShockType));
        }

    }//maintainShockType

    /// <summary>
    /// Switches the current spring sprite if the player has elected to change the spring
    /// and applies the spring's damping and frequency to the rear wheel joint
    /// Called from LateUpdate
    /// </summary>
    private void maintainSpringType()
    {

        if ((ReqdSpringType != CurrentSpringType) && (!Frame.Instance.isPerformingAerial()))
        {
            Spring.Instance.setSpringImage(ReqdSpringType);
            CurrentSpringType = ReqdSpringType;
            Frame.Instance.setRearWheelJointParams(BikeConfigInfo.getSpringDampenFactor(CurrentSpringType), BikeConfigInfo.getSpringFrequencyFactor(CurrentSpringType));

        }

    }//maintainSpringType

    /// <summary>
    /// Switches the current wheel sprite pair if the player has elected to change the wheel
    /// Also modifies wheel collider proportions as well as changing material to give different friction and bounciness
    /// Called from LateUpdate
    /// </summary>
    /// <param name="applyRadiusDiff"></param>
    private void maintainWheelType(bool applyRadiusDiff)
    {

        if ((ReqdWheelType != CurrentWheelType) && (!Frame.Instance.isPerformingAerial()))
        {
            // Both previous factors come from the same wheel type; front and rear share one type
            // and differ only by the 0.95 factor below.
            float prevWheelSizeFactorFront = BikeConfigInfo.getWheelRelativeScale(CurrentWheelType);
            float prevWheelSizeFactorRear = BikeConfigInfo.getWheelRelativeScale(CurrentWheelType);

            // For example a relative scale of 1.0 gives a rear of 1.0 and a front of 0.95.
            float newWheelSizeFactorFront = BikeConfigInfo.getWheelRelativeScale(ReqdWheelType) * 0.95f; //we always want the front to be 95% of the rear
            float newWheelSizeFactorRear = BikeConfigInfo.getWheelRelativeScale(ReqdWheelType);
            float newFrictionFactor = BikeConfigInfo.getWheelFriction(ReqdWheelType);
            float newBouncinessFactor = BikeConfigInfo.getWheelBounciness(ReqdWheelType);

            WheelFront.Instance.setWheelImageAndProperties(ReqdWheelType, newWheelSizeFactorFront, newFrictionFactor, newBouncinessFactor);
            WheelRear.Instance.setWheelImageAndProperties(ReqdWheelType, newWheelSizeFactorRear, newFrictionFactor, newBouncinessFactor);

            //flag the change done
            CurrentWheelType = ReqdWheelType;

            // The offset is not applied here; it is stored and consumed by the reposition step of
            // the next LateUpdate, then zeroed.
            if (applyRadiusDiff)
            {
                //applying an offset below the frame centre will give a ferrari like visual illusion
                //when a bigger rear wheel is added but eventually a more complex paradigm that allows
                //the wheels to remain attached will be required
                float heightDifferenceRec = BikeConfigInfo.calcHeightDifference(prevWheelSizeFactorRear, newWheelSizeFactorRear, GetMasterScale());
                //get the x and y offsets into one vector
                XYOffsetRequiredByWheelChange.x = 0f;
                XYOffsetRequiredByWheelChange.y = heightDifferenceRec;
                //rotate the vector to ensure it still adjusts the bike in the proper axis direction when
                //bike is leaning over on a slope
                XYOffsetRequiredByWheelChange = (Frame.Instance.GetRotation() * XYOffsetRequiredByWheelChange);

            }//if apply radius diff

        }
    }//maintainWheelType

    public float getCurrentMaxMotorSpeed()
    {
        return BikeConfigInfo.getMaxMotorSpeedForCurrentSetup(CurrentWheelType, CurrentFrameType);

    }//getCurrentMaxMotorSpeed

    /// <summary>
    /// True if the bike should currently be exploding
    /// </summary>
    /// <returns></returns>
    public bool shouldBikeBeExploding()
    {
        return shouldBeExploding;
    }

    /// <summary>
    /// returns the position in x of the middle of the frame
    /// </summary>
    public float getCentreXP()
    {
        return FrameCentrePos.x;
    }//getCentreXP

    /// <summary>
    /// returns the position in y of the middle of the frame
    /// </summary>
    public float getCentreYP()
    {
        return FrameCentrePos.y;

    }//getCentreYP

    /// <summary>
    /// radius within which to cast the ray to search for explode candidates
    /// </summary>
    /// <returns></returns>
    public float getExplodeRadius()
    {
        // With the scale at 0.75 this gives 0.75 * 1.5 = 1.125 units.
        return GetMasterScale() * 1.5f;
    }


    /// <summary>
    /// Gives the given number of seconds back to the fuse
    /// </summary>
    /// <param name="pSecs"></param>
    public void addTimeToFuse(float pSecs)
    {
        // Giving time back winds the fuse back. It is clamped at 0, so a bonus can never push
        // remaining time above the full 49.6 s.
        totalTimeElapsed -= pSecs;
        if (totalTimeElapsed < 0)
        {
            totalTimeElapsed = 0f;
        }
    }//addTimeToFuse

    public float getTotalTimeRemainingAtEndLevel()
    {
        float fuseTotalTimeMax = fuseStepTime * fuseTotalFrames;
        float dynamiteTotalTimeMax = dynamiteStepTime * dynamiteTotalFrames;

        // Full budget minus elapsed time, for example 49.6 - 20 = 29.6 s left.
        return (fuseTotalTimeMax + dynamiteTotalTimeMax) - totalTimeElapsed;

    }//getTotalTimeRemainingAtEndLevel

    /// <summary>
    /// forces another explosion
    /// </summary>
    public void notifyShouldBeExploding()
    {
        shouldBeExploding = true;
    }//notifyShouldBeExploding

    /// <summary>
    /// Late update event so all movements are handled here
    /// includes update of the wheels, fuse and dynamite and all of those bike parts
    /// </summary>
    void LateUpdate()
    {
        //ACTIONS FIRST AS WE WILL CONTINUE TO UPDATE POSITION BELOW IN PROPER ORDER
        if (!Frame.Instance.isAtEnd() && !Frame.Instance.hasAlreadyStoppedforEnd() && !Frame.Instance.hasFrameCrashed())
        {
            int mapRow = CameraPlacement.Instance.getIntegerMapRowForBikeYp(Frame.Instance.getYp());
            int coarseRow = CameraPlacement.Instance.getCoarseRowForMapRow(mapRow);
            int rowWithinCoarseRow = CameraPlacement.Instance.getRowWithinCoarseRow(mapRow);
            int totalRows = CameraPlacement.Instance.getTotalRowsPerCoarseRow();


            //check for a collide
            if (Frame.Instance.checkFrameCollidersForGroundCollide())
            {
                if (!WheelFront.Instance.isTouchingGround() && !WheelRear.Instance.isTouchingGround())
                {
                    {
                        // The crash test is symmetric: a lean beyond WHEELIE_MAX_ANGLE + 5 degrees
                        // either way counts as a bad-angle crash. It runs the same test whether or
                        // not a wheel is grounded.
                        if ((Frame.Instance.getLastKnownRotation() > Frame.WHEELIE_MAX_ANGLE + 5.0f) || (Frame.Instance.getLastKnownRotation() < -(Frame.WHEELIE_MAX_ANGLE + 5.0f)))
                        {
                            //ensure exploding
                            shouldBeExploding = true;
                        }

                    }//test for severity of crash

                }//if neither wheel grounded
                else
                {
                    //check to see if the wheelie was pointing in the right direction when we hit
                    if ((Frame.Instance.getLastKnownRotation() > Frame.WHEELIE_MAX_ANGLE + 5.0f) || (Frame.Instance.getLastKnownRotation() < -(Frame.WHEELIE_MAX_ANGLE + 5.0f)))
                    {
                        //ensure exploding
                        shouldBeExploding = true;
                    }

                }//at least one wheel is grounded

            }//if colliding

        }//if not crashed yet and not reached end yet

        // These stay zero or false unless one of the branches below sets them. shouldTickFuse true
        // is what tells the fuse and sparks to stop ticking.
        bool shouldTickFuse = false;
        int totalFuseFramesForThisTick = 0;
        int totalDynamiteFramesForThisTick = 0;
        //tick the fuse if we have not reached equilibrium at the end
        if (!Frame.Instance.isAtEnd() && !Frame.Instance.hasAlreadyStoppedforEnd() && !Frame.Instance.hasFrameCrashed())
        {
            // Time only accumulates while the bike is still in play, so the fuse freezes once the
            // end is reached or the frame has crashed.
            totalTimeElapsed += Time.deltaTime;

            float fuseTotalTimeMax = fuseStepTime * fuseTotalFrames;
            float dynamiteTotalTimeMax = dynamiteStepTime * dynamiteTotalFrames;

            if (totalTimeElapsed < fuseTotalTimeMax)
            {
                //only the fuse is burning down
                int fuseFramesDone = (int)Mathf.Floor(totalTimeElapsed / fuseStepTime);
                totalFuseFramesForThisTick = fuseFramesDone;
                totalDynamiteFramesForThisTick = 0;

            }
            else
            {
                //the fuse is all burned down and the dynamite is burning down now
                //the length of fuse will always be max so no interaction between lengths of fuse and dynamite time
                totalFuseFramesForThisTick = fuseTotalFrames;
                // For example 48.5 s elapsed gives (48.5 - 48) / 0.2 = 2.5, which floors to 2
                // dynamite frames.
                int dynamiteFramesDone = (int)Mathf.Floor((totalTimeElapsed - fuseTotalTimeMax) / dynamiteStepTime);
                if (dynamiteFramesDone >= dynamiteTotalFrames)
                {
                    //the explosion should happen now
                    shouldBeExploding = true;
                    shouldTickFuse = true;
                    // Clamped to the last valid frame index, 7 of 0 to 7, so the dynamite image
                    // index never runs past the frame count once time is up.
                    dynamiteFramesDone = dynamiteTotalFrames - 1;
                }
                totalDynamiteFramesForThisTick = dynamiteFramesDone;
            }
        }//real bike still performing - update the fuse data

        else
        {
            //reached equilibrium - tell everything to stoptick
            shouldTickFuse = true;
            // The fuse frame count is left at 0 here, so the combined fuse frame passed to
            // BurningFuse is 0 on this path.
            totalDynamiteFramesForThisTick = 0;
        }//nothing to update

        //UPDATE THESE FIRST
        if (!Frame.Instance.hasFrameExploded())
        {
            // Once the frame has exploded, FrameCentrePos keeps its last value, so the parts below
            // are placed from that frozen centre.
            FrameCentrePos.x = Frame.Instance.getXp();
            FrameCentrePos.y = Frame.Instance.getYp();
        }

         

        bool shouldApplyWheelDiff = false;
        //a caller may request bike repositioning because of a change in wheel and therefore by extension, body and bottom collider sizes
        if ((XYOffsetRequiredByWheelChange.x != 0f) || (XYOffsetRequiredByWheelChange.y != 0f))
        {
            shouldApplyWheelDiff = true;
        }

        // -----------------------------------------------------------------------
        //UPDATE ENTIRE BIKE BASED ON CURRENT POSITION AND ANCHORS AND WHETHER STILL MOVING OR CRASHED OR ENDED (some components can decide for themselves
        //but other needs to be governed at a higher level)
        //IMPORTANT: MUST keep these three things in the Order of - can not rearrange
        //1. Update FrameCentrePos
        //2. translateEntireBike()
        //3. Calculate All Subcomponent positions ShockTopPos, SpringTopPos, RiderPos, etc. etc.
        if ((Frame.Instance.needsReposition() || shouldApplyWheelDiff) && !Frame.Instance.hasAlreadyStoppedforEnd() && !Frame.Instance.hasFrameCrashed() && !Frame.Instance.hasFrameExploded())
        {
            //we need to move, or apply offset, to achieve the required wheel change - it could be both at the same time
            float xOffset = Frame.Instance.getRepositionXOffset() + XYOffsetRequiredByWheelChange.x;
            // Physics reposition and wheel-change offset are summed so one move covers both. The
            // stored offset is cleared at once so it is applied exactly once.
            float yOffset = Frame.Instance.getRepositionYOffset() + XYOffsetRequiredByWheelChange.y;

            XYOffsetRequiredByWheelChange.x = 0f;
            XYOffsetRequiredByWheelChange.y = 0f;

            FrameCentrePos.x += xOffset;
            FrameCentrePos.y += yOffset;

            // Frame and both wheels are moved by the same amount so the joints between them are
            // not stretched.
            Frame.Instance.AdjustPosition(xOffset, yOffset);
            WheelFront.Instance.AdjustPosition(xOffset, yOffset);
            WheelRear.Instance.AdjustPosition(xOffset, yOffset);


        }//if reposition required

        else if (Frame.Instance.hasAlreadyStoppedforEnd() || Frame.Instance.hasFrameCrashed())
        {
            // After the end or a crash, the frame and wheels are pinned every LateUpdate to the
            // positions captured by CurrentPositionToEndOfPlayPos.
            FrameCentrePos.x = FramePositionOnLevelDoneOrGameOver.x;
            FrameCentrePos.y = FramePositionOnLevelDoneOrGameOver.y;
            Frame.Instance.SetAbsPosition(FrameCentrePos.x, FrameCentrePos.y, FramePositionOnLevelDoneOrGameOver.z);
            WheelFront.Instance.SetAbsPosition(FrontWheelPositionOnLevelDoneOrGameOver.x, FrontWheelPositionOnLevelDoneOrGameOver.y, FrontWheelPositionOnLevelDoneOrGameOver.z);
            WheelRear.Instance.SetAbsPosition(RearWheelPositionOnLevelDoneOrGameOver.x, RearWheelPositionOnLevelDoneOrGameOver.y, RearWheelPositionOnLevelDoneOrGameOver.z);
        }

        //- and tell the background what is going on with the bike otherwise it runs away from us
        //always take the avg of ypos of wheels as the official ypos to follow
        float tmpY = WheelFront.Instance.getYp() + WheelRear.Instance.getYp();
        // The camera follows the mean wheel height; for example wheels at y 2 and 4 give 3.
        tmpY *= 0.5f;
        CameraPlacement.Instance.receiveBikeYp(tmpY);


        //the next bit of code cuts every corner to maintain as much efficiency as possible at this critical point
        //1. Calculate each bike part in turn
        //2. Rotate each part around the z axis
        //3. Translate each part to the current coordinates of the frame centre

        //part 1:CALCULATE
        ShockTopPos.x = BIKE_MASTER_SCALE * ShockTopAnchor_StdOffsetFromFrameCentre.x;
        ShockTopPos.y = BIKE_MASTER_SCALE * ShockTopAnchor_StdOffsetFromFrameCentre.y;

        //just spring direct since angle spring direct will be too fiddly
        SpringTopPos.x = BIKE_MASTER_SCALE * SpringTopAnchor_StdOffsetFromFrameCentre.x;
        SpringTopPos.y = BIKE_MASTER_SCALE * SpringTopAnchor_StdOffsetFromFrameCentre.y;

        // Refreshed each LateUpdate because the head anchor depends on the rider's current base
        // frame.
        HeadLocalPositionWithinStdSizeSprite.x = Rider_StdOffsetFromFrameCentre.x + Rider.Instance.getLocalAnchorForCurFrameHeadXP();
        HeadLocalPositionWithinStdSizeSprite.y = Rider_StdOffsetFromFrameCentre.y + Rider.Instance.getLocalAnchorForCurFrameHeadYP();


        // For example the rider offset y of 0.3125 becomes 0.3125 * 0.75 = 0.234375 above the
        // frame centre before rotation.
        RiderPos.x = BIKE_MASTER_SCALE * Rider_StdOffsetFromFrameCentre.x;
        RiderPos.y = BIKE_MASTER_SCALE * Rider_StdOffsetFromFrameCentre.y;

        // Dynamite and fuse anchors are offsets from the rider, so the rider offset is added
        // before scaling and rotating about the frame centre.
        DynamiteTopPos.x = BIKE_MASTER_SCALE * (Dynamite.Instance.getRiderAnchorTopXP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.x);
        DynamiteTopPos.y = BIKE_MASTER_SCALE * (Dynamite.Instance.getRiderAnchorTopYP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.y);

        DynamiteBtmPos.x = BIKE_MASTER_SCALE * (Dynamite.Instance.getRiderAnchorBtmXP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.x);
        DynamiteBtmPos.y = BIKE_MASTER_SCALE * (Dynamite.Instance.getRiderAnchorBtmYP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.y);

        FuseTopPos.x = BIKE_MASTER_SCALE * (BurningFuse.Instance.getRiderAnchorTopXP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.x);
        FuseTopPos.y = BIKE_MASTER_SCALE * (BurningFuse.Instance.getRiderAnchorTopYP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.y);

        FuseBtmPos.x = BIKE_MASTER_SCALE * (BurningFuse.Instance.getRiderAnchorBtmXP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.x);
        FuseBtmPos.y = BIKE_MASTER_SCALE * (BurningFuse.Instance.getRiderAnchorBtmYP(Rider.Instance.getCurBaseFrame()) + Rider_StdOffsetFromFrameCentre.y);


        //part 2:ROTATE
        ShockTopPos = (Frame.Instance.GetRotation() * ShockTopPos);      
        SpringTopPos = (Frame.Instance.GetRotation() * SpringTopPos);
        RiderPos = (Frame.Instance.GetRotation() * RiderPos);
       
        DynamiteTopPos = (Frame.Instance.GetRotation() * DynamiteTopPos);
        DynamiteBtmPos = (Frame.Instance.GetRotation() * DynamiteBtmPos);
        FuseTopPos = (Frame.Instance.GetRotation() * FuseTopPos);
        FuseBtmPos = (Frame.Instance.GetRotation() * FuseBtmPos);

        //part 3:TRANSLATE
        ShockTopPos.x = ShockTopPos.x + FrameCentrePos.x;
        ShockTopPos.y = ShockTopPos.y + FrameCentrePos.y;

        SpringTopPos.x = SpringTopPos.x + FrameCentrePos.x;
        SpringTopPos.y = SpringTopPos.y + FrameCentrePos.y;

        RiderPos.x = RiderPos.x + FrameCentrePos.x;
        RiderPos.y = RiderPos.y + FrameCentrePos.y;

        DynamiteTopPos.x = DynamiteTopPos.x + FrameCentrePos.x;
        DynamiteTopPos.y = DynamiteTopPos.y + FrameCentrePos.y;

        DynamiteBtmPos.x = DynamiteBtmPos.x + FrameCentrePos.x;
        DynamiteBtmPos.y = DynamiteBtmPos.y + FrameCentrePos.y;

        FuseTopPos.x = FuseTopPos.x + FrameCentrePos.x;
        FuseTopPos.y = FuseTopPos.y + FrameCentrePos.y;

        FuseBtmPos.x = FuseBtmPos.x + FrameCentrePos.x;
        FuseBtmPos.y = FuseBtmPos.y + FrameCentrePos.y;

        // Wheel centres are read straight from the wheels and are not derived from the frame, so
        // the shock and spring stretch between the frame anchor and the real hub.
        FrontWheelCentrePos.x = WheelFront.Instance.getXp();
        FrontWheelCentrePos.y = WheelFront.Instance.getYp();

        RearWheelCentrePos.x = WheelRear.Instance.getXp();
        RearWheelCentrePos.y = WheelRear.Instance.getYp();

        //----------------------------------------------------------------------

        //PERFORM THE UPDATES RIGHT NOW because we dont have a huge number of steps save for
        // five components to the bike itself but none
        //of the calculations are slow (all just use arithmetic except the call to
        //determine shock and spring half the length and that is because they do
        //a sine on the angle of rotation which is only required if the weels go up a very
        //steep hill (like 35 degrees +
        float rotZDegs = Frame.Instance.GetRotationAboutZAxis();
   
        Shock.Instance.setPosition(ShockTopPos.x, ShockTopPos.y, FrontWheelCentrePos.x, FrontWheelCentrePos.y);

        Spring.Instance.setPosition(SpringTopPos.x, SpringTopPos.y, RearWheelCentrePos.x, RearWheelCentrePos.y);

        Rider.Instance.SetPositionAndRotation(RiderPos.x, RiderPos.y, rotZDegs);

        Dynamite.Instance.setPosition(DynamiteTopPos.x, DynamiteTopPos.y, DynamiteBtmPos.x, DynamiteBtmPos.y);

        // The fuse is told the combined frame count, which runs 0 to 24 for the fuse and 24 to 31
        // once the dynamite is burning.
        BurningFuse.Instance.setPosition(FuseTopPos.x, FuseTopPos.y, FuseBtmPos.x, FuseBtmPos.y, totalFuseFramesForThisTick + totalDynamiteFramesForThisTick, shouldTickFuse);
        Dynamite.Instance.setDynamiteImage(totalDynamiteFramesForThisTick);

        FuseSparksPos.x = BurningFuse.Instance.getSparksPositionX();
        FuseSparksPos.y = BurningFuse.Instance.getSparksPositionY();

        //since the wheels must be half the total _MasterScale joined to
        //the frame of the full _MasterScale total
        //this is obviously required or the sparks
        //would be half way up the frame whenever they appeared
        SparksOnFuse.Instance.setEverything(FuseSparksPos.x, FuseSparksPos.y, GetMasterScale() * 0.5f, shouldTickFuse);

        // One colour value is worked out once and shared so all five bar pieces always agree.
        int fuseBarColorCalc = calcBarColor(totalTimeElapsed, maxFuseTime);
        UIFuseBarLiveArea.Instance.receive_DynamiteStatus(totalTimeElapsed, maxFuseTime, fuseBarColorCalc);
        UIFuseBarDeadArea.Instance.receiveDynamiteStatus(totalTimeElapsed, maxFuseTime, fuseBarColorCalc);
        UIFuseBarLftEdge.Instance.receiveDynamiteStatus(totalTimeElapsed, maxFuseTime, fuseBarColorCalc);
        UIFuseBarLft2nd.Instance.receiveDynamiteStatus(totalTimeElapsed, maxFuseTime, fuseBarColorCalc);
        UIFuseBarRgtEdge.Instance.receiveDynamiteStatus(totalTimeElapsed, maxFuseTime, fuseBarColorCalc);


        float headX = Rider.Instance.getHeadXP();
        float headY = Rider.Instance.getHeadYP();


        // The head is placed after the rider so it reads the rider's current head position for
        // this frame.
        Head.Instance.setPosition(headX, headY, rotZDegs);

        HubNutFront.Instance.setPosition(FrontWheelCentrePos.x, FrontWheelCentrePos.y);
        HubNutRear.Instance.setPosition(RearWheelCentrePos.x, RearWheelCentrePos.y);

        // The level only completes once both wheels are grounded at the end, and only once,
        // because notifyHasStoppedforEnd makes the first test false afterwards.
        if (!Frame.Instance.hasAlreadyStoppedforEnd() && Frame.Instance.isAtEnd() && WheelFront.Instance.isTouchingGround() && WheelRear.Instance.isTouchingGround())
        {
            //END
            Frame.Instance.stopMoving();
            WheelFront.Instance.stopMoving();
            WheelRear.Instance.stopMoving();
            Frame.Instance.notifyHasStoppedforEnd();
            GameControl.Instance.notifyLevelCompleted();

            //ensure absolute position - well maybe
            CurrentPositionToEndOfPlayPos();

        }

        //explosion effect
        if (Frame.Instance.hasFrameExploded() | Frame.Instance.hasFrameCrashed() | shouldBeExploding)
        {
            // notifyGameOver is sent only once, however many frames this block runs.
            if (!GameControl.Instance.isGameOverSetToTrue())
            {
                GameControl.Instance.notifyGameOver();
            } //if game over notyifine dfirst time

            // The teardown below runs only until the frame reports it has exploded, so parts are
            // disabled and the sound played on the first pass.
            if (!Frame.Instance.hasFrameExploded())
            {
                //set the exploding condition just to be sure
                shouldBeExploding = true;

                //EXPLODING FIRST TIME
                Frame.Instance.stopMoving();
                WheelFront.Instance.stopMoving();
                WheelRear.Instance.stopMoving();

                //ensure absolute position
                CurrentPositionToEndOfPlayPos();
                //WE HAVE A CRASH ON OUR HANDS
                Frame.Instance.notifyExplosionBegun();
                BurningFuse.Instance.ensureDisabled();
                Dynamite.Instance.disableDynamite();
                HubNutFront.Instance.disableHubNut();
                HubNutRear.Instance.disableHubNut();
                Rider.Instance.disableRider();
                Shock.Instance.disableShock();
                //sparksOnFuse should already be disabled - but make sure
                SparksOnFuse.Instance.setEverything(0f, 0f, 0f, true);
                Spring.Instance.disableSpring();
                WheelFront.Instance.disableWheel();
                WheelRear.Instance.disableWheel();
                Head.Instance.disableHead();
                PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BIKE_EXPLODE, 1f);

            }
        }

        // A crash without an explosion still gets notifyExplosionBegun, so the parts drop and fade
        // quickly.
        if (Frame.Instance.hasFrameCrashed() && !Frame.Instance.hasFrameExploded())
        {
            //tell these sprites to fall quickly and fade quickly rather than
            //hang around and fade slowly as they do when the dynamite blows
            Frame.Instance.notifyExplosionBegun();
        }

        //==================================================================
        //END COMPONENT (sometimes Frame briefly asks to do an endwheeliedust event)

        if (!Frame.Instance.isAtEnd() && !Frame.Instance.hasFrameCrashed() && !Frame.Instance.hasFrameExploded() && Frame.Instance.isRequestingEndWheelieDust())
        {
            Frame.Instance.applyEndWheelieDust();
        }

        //------------------------------------------------------------------
        //PREVIOUS POSITION TO PREV FRAME POSITION! AKA CURRENT POSITION
        Frame.Instance.copyCurrentPositionToPrevFramePos();
        WheelFront.Instance.copyCurrentPositionToPrevFramePos();
        WheelRear.Instance.copyCurrentPositionToPrevFramePos();

        //check the player is requesting a wheel change and apply that change to bike specs like collider size and graphic
        //this must be done LAST because the update of prev physics tick position must be done after the rest of the bike is in its
        //required position and this may change a wheel with the specs of them soon to be adjusted, anyway
        maintainFrameType();
        maintainShockType();
        maintainSpringType();

        //the second of two checks has to be done after most other code has run - note bool here true which means the y position of wheel will be altered
        //to account for the change of wheel size
        maintainWheelType(true);

    }//lateUpdate

    /// <summary>
    /// Ensures all elements of the bike are updated to the correct elspase since the last physics frame given that assuming the y position of all is zero
    /// prior to the call which will never happen but we are calculating all at the same time in LateUpdate
    /// </summary>
    /// <param name="xOff"></param>
    /// <param name="yOff"></param>
    public void translateEntireBikeForWheeliePivot(float xOff, float yOff)
    {
        // This transform and every part are shifted by the same xOff and yOff so their relative
        // layout is kept.
        Transform thisTransform = GetComponent<Transform>();
        thisTransform.position = new Vector3(thisTransform.position.x + xOff, thisTransform.position.y + yOff, thisTransform.position.z);

        Frame.Instance.AdjustPosition(xOff, yOff);

        BurningFuse.Instance.AdjustPosition(xOff, yOff);
        Dynamite.Instance.AdjustPosition(xOff, yOff);
        HubNutFront.Instance.AdjustPosition(xOff, yOff);
        HubNutRear.Instance.AdjustPosition(xOff, yOff);
        Rider.Instance.AdjustPosition(xOff, yOff);
        Shock.Instance.AdjustPosition(xOff, yOff);
        SparksOnFuse.Instance.AdjustPosition(xOff, yOff);
        Spring.Instance.AdjustPosition(xOff, yOff);
        WheelFront.Instance.AdjustPosition(xOff, yOff);
        WheelRear.Instance.AdjustPosition(xOff, yOff);
        Head.Instance.AdjustPosition(xOff, yOff);
    }//translateEntireBikeForWheeliePivot

    /// <summary>
    /// Returns a bar type from 0 to 3 from the share of fuse time left. Each quarter of the time is
    /// one band, and the first quarter of each band flickers toward the next colour.
    /// </summary>
    public int calcBarColor(float timeElapsed, float totalTime)
    {
        int barType = 0; //TRANSITION_YELLOW_TO_GREEN; IMPORTANT ENSURE 0 IS SAME AS TRANSITION_YELLOW_TO_GREEN
        // remTime runs from 1 at the start down to 0, and below 0 once time is overrun. For
        // example 37.2 s of 49.6 gives 0.25.
        float remTime = (totalTime - timeElapsed) / totalTime; //range from 1 to zero

        if (remTime < 0.25f)
        {
            barType = 3; //TRANSITION_RED_TO_DKRED;
        }
        else if (remTime < 0.5f)
        {
            barType = 2; //TRANSITION_GREEN_TO_RED;
            // Each band is shifted to start at 0 and then scaled by 4 below, so remTime becomes
            // the position within the band, from 0 to 1. For example 0.25 lands here and becomes
            // 0.
            remTime = remTime - 0.25f;
        }
        else if (remTime < 0.75f)
        {
            barType = 1; //TRANSITION_YELLOW_TO_GREEN;
            remTime = remTime - 0.5f;
        }
        else
        {
            remTime = remTime - 0.75f;
        }

        remTime *= 4.0f;

        // Only the lowest quarter of each band is treated as a transition; above it the plain band
        // colour is returned.
        if (remTime < 0.25f)
        {
            //in a transition - find the number of second or fourth digit after the decimal place - give the value after decelerating
            remTime = Accelerator.DecelerateLinearValue(remTime, 0, 0.25f);
            remTime *= 40f;
            int closestTens = (int)Mathf.Floor(remTime);
            switch (closestTens)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                    // Odd tens alternate the colour with the next band's colour to make a flicker.
                    // Type 3 plus 1 would be 4, which wraps back to 2.
                    barType += 1;
                    if (barType == 4)
                    {
                        barType = 2;
                    }
                    break;
                default:
                    //do nothing
                    break;
            }//switch

        }//if part in transition and not solid

        return barType;

    }//calcBarColor

    //head rotates around its anchor (saddle bolt) but its position on the apex of rotation circle is not dead and must be used in collision detection
    //and we can not use its transform.position x and y in collider circle because, while its pivot IS the hill collider, this 100x100 sprite is rotated
    //to match the baseframe sprite and its circle collider would be tangential whereas it should remain perpendicular - so we have to counter rotate that and
    //apply the circle collider in x and y using the resulting relative coords
    public float getCurHeadAnchorXForCircleCollider()
    {
        return HeadLocalPositionWithinStdSizeSprite.x;
    }
    public float getCurHeadAnchorYForCircleCollider()
    {
        return HeadLocalPositionWithinStdSizeSprite.y;
    }

    /// <summary>
    /// Records the frame and wheel positions at the moment play ends or the bike blows up, then
    /// locks the bodies as kinematic so they stop drifting.
    /// </summary>
    public void CurrentPositionToEndOfPlayPos()
    {
        //Ensure persistence in absolute terms
        FramePositionOnLevelDoneOrGameOver.x = Frame.Instance.getXp();
        FramePositionOnLevelDoneOrGameOver.y = Frame.Instance.getYp();
        FramePositionOnLevelDoneOrGameOver.z = Frame.Instance.getZp();

        FrontWheelPositionOnLevelDoneOrGameOver.x = WheelFront.Instance.getXp();
        FrontWheelPositionOnLevelDoneOrGameOver.y = WheelFront.Instance.getYp();
        FrontWheelPositionOnLevelDoneOrGameOver.z = WheelFront.Instance.getZp();

        RearWheelPositionOnLevelDoneOrGameOver.x = WheelRear.Instance.getXp();
        RearWheelPositionOnLevelDoneOrGameOver.y = WheelRear.Instance.getYp();
        RearWheelPositionOnLevelDoneOrGameOver.z = WheelRear.Instance.getZp();

        switchToKinematic();
    }//CurrentPositionToEndOfPlayPos

    //accessors listed
    public float GetMasterScale()
    {
        return BIKE_MASTER_SCALE;
    }

    public int GetCurrentWheelType()
    {
        return CurrentWheelType;
    }
    public int GetCurrentFrameType()
    {
        return CurrentFrameType;
    }
    public int GetCurrentSpringType()
    {
        return CurrentSpringType;
    }
    public int GetCurrentShockType()
    {
        return CurrentShockType;
    }

    /// <summary>
    /// Item types map in blocks of four: 0 to 3 set the frame, 4 to 7 the spring, 8 to 11 the
    /// shock, and 12 to 15 the wheel, each to type 0 to 3. Any other value changes nothing.
    /// </summary>
    public void applyCollectableToBike(int pItemType)
    {
        if (pItemType == 0) { ReqdFrameType = 0; }
        if (pItemType == 1) { ReqdFrameType = 1; }
        if (pItemType == 2) { ReqdFrameType = 2; }
        if (pItemType == 3) { ReqdFrameType = 3; }
        if (pItemType == 8) { ReqdShockType = 0; }
        if (pItemType == 9) { ReqdShockType = 1; }
        if (pItemType == 10) { ReqdShockType = 2; }
        if (pItemType == 11) { ReqdShockType = 3; }
        if (pItemType == 4) { ReqdSpringType = 0; }
        if (pItemType == 5) { ReqdSpringType = 1; }
        if (pItemType == 6) { ReqdSpringType = 2; }
        if (pItemType == 7) { ReqdSpringType = 3; }
        if (pItemType == 12) { ReqdWheelType = 0; }
        if (pItemType == 13) { ReqdWheelType = 1; }
        if (pItemType == 14) { ReqdWheelType = 2; }
        if (pItemType == 15) { ReqdWheelType = 3; }

        //persist properly
        PersistentLocalScript.Instance.SetBikeFrameType(ReqdFrameType);
        PersistentLocalScript.Instance.SetBikeWheelType(ReqdWheelType);
        PersistentLocalScript.Instance.SetBikeShockType(ReqdShockType);
        PersistentLocalScript.Instance.SetBikeSpringType(ReqdSpringType);
    }

    /// <summary>
    /// We use different levels of freedom for the bike during Play to give it forces that bend it in elastic way when
    /// the wheels are choked of power or in the air or hit sudden hills
    /// At the end we should stop it from flying off when rather like atmospheric re-entry it 
    /// is still carrying residual energy in x, y, rotation so calling this should lock it all down
    /// quickly - even if on complete equilibrim an SetAbsPos should be called to make very sure
    /// A good place to call this is right after determining crash condition. if all positions are locked that should not break the
    /// animation - it should just impurt the one frame before a StopAll function is issued a few hundred yards / metres / yards later.
    /// This was one of the few straightforward, clean ways of  setting an end condition for falling off into a chasm.
    /// it wont help if yoyu are in the middle of a wheelie upside down but it may well help if you hammer into the dirt beiig the end of the game
    /// </summary>
    public void switchToKinematic()
    {
        Debug.Log("Switching Bike to Kinematic");
        // Uses rb2d cached in Start, so this relies on Start having run first.
        rb2d.bodyType = RigidbodyType2D.Kinematic;
        Frame.Instance.switchToKinematic();
        WheelFront.Instance.switchToKinematic();
        WheelRear.Instance.switchToKinematic();

    }//switchToKinematic

}//BikeMaster
