using UnityEngine;

/// <summary>
/// Singleton that fits the orthographic camera so exactly MAP_UNITS_PER_SCREEN_WIDTH units are
/// visible across the screen. It scrolls vertically in eased 5-row steps when the bike enters a new
/// coarse row, with a rising tone on each new height.
/// </summary>
public class CameraPlacement : MonoBehaviour {

	// Want a Singleton
	public static CameraPlacement Instance;


	// Flexible (as we have different size devicess) screen size. Updates the Camera Size at Start()
	// Note - this is the VISIBLE increase required. Actual image area is slightly larger, shown round edge of Visble area
	public static int MAP_UNITS_PER_SCREEN_WIDTH = 24;						// This needs to line up with TERRAIN_TILE_WIDTH defined in LevelParser as that is hardcoded, but tied to this on screen
	/// <summary>
	/// Minimum visible height. Very wide screens are zoomed out to keep at least this many rows,
	/// which widens the view past the 24 visible units.
	/// </summary>
	public static int MIN_MAP_UNITS_PER_SCREEN_HGT = 11;					// 12 was going to be the axis for the mask, but adjusted to Max Level 10 slightly quicker, so extra space needed		

	private static float LOWEST_VISIBLE_MAP_ROW = -5.5f;
	public static float MAP_BOTTOM_GROUND_ROW_POSITION = -3f;

	#region Screen and Camera Dimensions. For Masks Top and Bottom, and dimension of Square PNG
	private float ScreenActualWidthHalf_InUnits;		// Set on Awake() based on screen height and width
	private float ScreenVisibleWidthHalf_InUnits;
	private float ScreenHeightHalf_InUnits;
	#endregion


	#region Camera Variables
	private float CameraWorldYp_InUnits_PrevFrame;	// Used to determine how far to scroll the map masks
	private float CameraWorldYp_InUnits_Current;	// Used to determine where to Position the Camera

	// These are for the centre of the map (X position of camera will always be map centre)
	private float CameraWorldYp_Limit_LowUnits;
	private float CameraWorldYp_Limit_HighUnits;
	#endregion


	#region Bike Positional Coordinates for CameraPlacement
	private float BikeActualYp_InUnits;		// Passed into CamPlacement from Front Wheel
	#endregion


	#region Moving the Camera
	private bool CameraMoving;
	private float CameraMovingFromYp;
	private float CameraMovingToYp;
	private float CameraMovingTimeElapsed;
	private float CameraMovingTotalTime;
	#endregion


	#region Platform rise tone for camera upward scrolling
	private float CameraHighestYPReached;
	private int riseJingleToPlay;
	private float riseJinglePitch;
	#endregion


	#region  Calculate time since last frame
	private float TimeLastFrame;
	private bool TimerValid;
	#endregion


	#region Level Type
	private int levelNumber;
	#endregion


	private float CamOffsetFromCentreOfBtmRow;



	// Use this for initialization
	private void Awake () {

		if (Instance == null) {
			Instance = this;
		}
		else if (Instance != this) {
			Destroy (gameObject);
		}
		if (Instance == this) {

			// Need to Zoom in on game screen using Orthographic option in Camera, so that there are 20 map grid spaces across the screen
			// Check if that creates square pixels. Otherwise, may have off-programming-white-space problems.
			// screenRatio = ((float) screenWidth / (float) screenHeight)
			// desiredRatio = desiredWidth / desiredHeight
			//		If screens has a larger ratio => there is too much screen width area => you might get black bars on the Left  and right (screenHeight/desiredHeight)*desiredWidth
			//		If screens has a smaller ratio => there is too much screen height area => you might get black bars on the Top and Bottom (desiredWidth/screenWidth)*ScreenHeight


			// Make sure that we are showing MAP_UNITS_PER_SCREEN_WIDTH across the game screen width. Recalculate Height
			// Orthographic size is half the height of the area being shown in world units
			ScreenHeightHalf_InUnits = Camera.main.orthographicSize;
			// Half-width at the current ortho size. For example, size 5 on 1920x1080 gives
			// 5/1080*1920 = 8.889.
			ScreenActualWidthHalf_InUnits = (ScreenHeightHalf_InUnits / Screen.height) * Screen.width;
			ScreenVisibleWidthHalf_InUnits = (0.5f * MAP_UNITS_PER_SCREEN_WIDTH);

			// Zoom so the half-width becomes exactly 12. In the example, xadj = 12/8.889 = 1.35,
			// so the ortho size becomes 6.75 and 13.5 rows are shown.
			float xadj = ScreenVisibleWidthHalf_InUnits / ScreenActualWidthHalf_InUnits;
			Camera.main.orthographicSize *= xadj;
			ScreenHeightHalf_InUnits = Camera.main.orthographicSize;
			// After the zoom, the actual and visible widths match, so areEdgeMasksRequired is
			// false unless the height clamp below applies.
			ScreenActualWidthHalf_InUnits = ScreenVisibleWidthHalf_InUnits;


			// If the screen does not show at least MIN_MAP_UNITS_PER_SCREEN_HGT down the middle, adjust to this height - this should only apply to widescreen iPhoneX, where otherwise Masks would be too visible
			if (ScreenHeightHalf_InUnits < (MIN_MAP_UNITS_PER_SCREEN_HGT * 0.5f)) {
				// For example, a 2.5:1 screen reaches ortho 4.8 after the width fit. yadj =
				// 4.8/5.5 = 0.873, so the ortho size becomes 5.5 and the actual half-width becomes
				// 13.75, leaving 1.75 units of edge mask per side.
				float yadj = ScreenHeightHalf_InUnits / (MIN_MAP_UNITS_PER_SCREEN_HGT * 0.5f);

				ScreenHeightHalf_InUnits = MIN_MAP_UNITS_PER_SCREEN_HGT * 0.5f;
				ScreenActualWidthHalf_InUnits /= yadj;

				Camera.main.orthographicSize /= yadj;
			}



			// TO NOTE: Point 0,0 on map is lower left of bike when touching the bottom row
			// Row 1 is bike bottom, centre floats on 1.5 (row floats between 1 and 2)
			// Above, Bottom Coarse row is lowished row possible (cam static until it gets higher)
			// BUT CENTRE of Camera needs to allow an extra 1.5 rows beyond the lowest = 6.5
			// These Lowest Unit setting refer to the CENTRE of the Screen, as a Worldpoint
			// Point 0,0 is where the TOP LEFT of the screen is at right at the BOTTOM few pixels of the Bike at Row 1
			CameraWorldYp_Limit_LowUnits = 0f + (ScreenHeightHalf_InUnits + LOWEST_VISIBLE_MAP_ROW);
			// Depends on the ScreenHeightHalf value fixed above. For example, a half-height of
			// 6.75 gives a low limit of 1.25 and an offset of 1.25 - (-1) = 2.25.
			CamOffsetFromCentreOfBtmRow = CameraWorldYp_Limit_LowUnits - (LOWEST_VISIBLE_MAP_ROW + 4.5f);			// Checked 11 Aug 2017

			// Layout adjusted for new 24 x 12 screensize
			// Centre of Screen is 12, 5.5
			// Change on x24 compensates: orthographicSize *= xadj; because it keeps square pixels in game. Obviously ortho Size = yadj.
			// Limit_HighUnits (Top Row) is defined in receiveLevelNumber()


			CameraWorldYp_InUnits_PrevFrame = CameraWorldYp_Limit_LowUnits;
			// The camera starts at its lowest limit, and the tone tracker starts there too, so the
			// first upward scroll always plays.
			CameraWorldYp_InUnits_Current = CameraWorldYp_Limit_LowUnits;
			CameraHighestYPReached = CameraWorldYp_Limit_LowUnits;
			riseJingleToPlay = 0;
			riseJinglePitch = 1f;

			BikeActualYp_InUnits = 0f;


			CameraMoving = false;
			CameraMovingFromYp = 0f;
			CameraMovingToYp = 0f;
			CameraMovingTimeElapsed = 0f;
			CameraMovingTotalTime = 0f;


			TimerValid = false;
			TimeLastFrame = 0f;

			levelNumber = 0;
		}
	}
	
	// So that tile selection works
	public void receiveLevelNumber(int pLevel) {
		levelNumber = pLevel;
		// Must be called before getCurrentCtrTileAsProportionOfFullMap, which divides by the high
		// minus low limit. If the high limit equals the low limit, that division is by zero.
		CameraWorldYp_Limit_HighUnits = LevelSpecifics.getMapTopGroundLine (levelNumber) + 1f + ScreenHeightHalf_InUnits - 2f;		// +1 for the top of the finish, so the terrain above it is not just under the lowest visible point of the masks
	}


	// For Beach, Savannah, but not enough with 9:18, if not quite aligned with line
	public float getEndLevelXPOnTopLine() {
		return (getViewVisibleRightEdge () * 0.5f);
	}


	public int getIntegerMapRowForBikeYp(float yp) {
		int retval;
		// The cast truncates toward zero, so Y values up to one unit below the bottom row both map
		// to row 0.
		retval = (int) (yp - MAP_BOTTOM_GROUND_ROW_POSITION);
		return retval;
	}


	public int getIntegerMapRowForCameraYp(float yp) {
		int retval;
		retval = (int)(yp - MAP_BOTTOM_GROUND_ROW_POSITION - CamOffsetFromCentreOfBtmRow);
		return retval;
	}


	public int getCoarseRowForMapRow(int row) {
		// Integer division. For example, row 12 is in coarse row 2, and rows -4 through 4 are all
		// in coarse row 0.
		int retval = row / getTotalRowsPerCoarseRow ();
		return retval;
	}


	// Warning - if you have 5 total rows per coarse row and are right at groundline, another full extra chunk is added to the camera's perception of fine row
	public int getTotalRowsPerCoarseRow() {
		int retval = 5;		// Because chunks have a height of 5
		return retval;
	}


	public int getRowWithinCoarseRow(int pMapRow) {
		int pCoarseRow = getCoarseRowForMapRow(pMapRow);
		int pTotalCoarseRows = getTotalRowsPerCoarseRow();
		return pMapRow - (pCoarseRow * pTotalCoarseRows);
	}


	// Pass Bike Front Wheel Position (Y) into CameraPlacement so that it can calculate map and sky position - called by BikeScript for Bike Front Wheel - called every FixedUpdate
	public void receiveBikeYp(float yp) {
		BikeActualYp_InUnits = yp;
		int bikeMapRow = getIntegerMapRowForBikeYp (yp);
		int bikeCoarseRow = getCoarseRowForMapRow (bikeMapRow);
		// Must stay equal to getTotalRowsPerCoarseRow.
		int bikeRowWithinCoarseRow = bikeMapRow - (bikeCoarseRow * 5);		// 'magic number' is affected by getTotalRowsPerCoarseRow

		// At 5, becomes 0. Can't put camera at 0, because it's only a chunk boundary if row is 5 too, in which case CoarseRow is already growing. getRowWithin always has 5 as Denominator
		if (bikeRowWithinCoarseRow >= 4) {
			bikeRowWithinCoarseRow = 1;		// Note Bike could still be at 0, since front wheel placed a little below bike
		}


		// Overkill. From -5.7 to -6.3 scroll occurs once checked with Debug.log, so use of int is fine, but makes code cleaner having them be different ways.
		int camMapRow = getIntegerMapRowForCameraYp (CameraWorldYp_InUnits_Current);
		int camCoarseRow = getCoarseRowForMapRow (camMapRow);

		// Ignored while a scroll is running. The target is recomputed from the settled camera
		// position once the scroll ends.
		if (!CameraMoving && bikeCoarseRow != camCoarseRow && bikeRowWithinCoarseRow != 1) {
			Debug.Log ("Bike yp = " + yp + ", Bike row = " + bikeMapRow + ", Coarse = " + bikeCoarseRow);
			Debug.Log ("Cam yp = " + CameraWorldYp_InUnits_Current + ", Cam row = " + camMapRow + ", Coarse = " + camCoarseRow);


			// From Coarse, to cam below -5.299999
			int rowsToScroll = bikeCoarseRow - camCoarseRow;
			Debug.Log ("Rows to Scroll = " + rowsToScroll);

			// This then becomes the distance in rows
			float distToScroll = rowsToScroll * 5;

			// Have to set these here, so they are available to start the moving process (such as amounts of time scroll takes)
			CameraMoving = true;
			CameraMovingFromYp = CameraWorldYp_InUnits_Current;
			CameraMovingToYp = CameraWorldYp_InUnits_Current + distToScroll;

			// Play an increasingly higher pitched tone as the level progresses (haven't planned for totally trivial, quick levels, as they shouldn't really exist)
			// Four rising tones, then back to the first one at a slightly higher pitch
			if (CameraMovingToYp > CameraHighestYPReached) {
				CameraHighestYPReached = CameraMovingToYp;
				// The cycle goes ROW_UP_1 to ROW_UP_4, then wraps, with pitch rising by 0.25 on each
				// wrap: 1.0, then 1.25, and so on.
				int playThisTone = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ROW_UP_1;		// Rise up low
				if (riseJingleToPlay == 1) {
					playThisTone = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ROW_UP_2;		// Rise up medium
				}
				if (riseJingleToPlay == 2) {
					playThisTone = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ROW_UP_3;		// Rise up high
				}
				if (riseJingleToPlay == 3) {
					playThisTone = (int)PersistentLocalScript.SOUND_FX_ONESHOT.ROW_UP_4;		// Rise up high plus one tone
				}

				PersistentLocalScript.Instance.PlayOneShotSound (playThisTone, riseJinglePitch);

				riseJingleToPlay++;
				if (riseJingleToPlay > 3) {
					riseJingleToPlay = 0;
					riseJinglePitch += 0.25f;		// Gets slightly higher pitch every LoopStart
				}
			}

			CameraMovingTimeElapsed = 0f;
			// Every scroll takes 0.25 s regardless of its distance.
			CameraMovingTotalTime = 0.25f;
		}
	}


	// Update is called once per frame
	private void Update () {
		// Count seconds since last Update
		float timeSinceLastFrame = 0f;
		float currentSysTime = Time.time;
		// The first Update after start contributes zero elapsed time, because TimeLastFrame is not
		// valid yet.
		if (TimerValid) {
			timeSinceLastFrame = currentSysTime - TimeLastFrame;
		}



		// Remember what this was, so the distance scrolled this frame can be worked out
		CameraWorldYp_InUnits_PrevFrame = CameraWorldYp_InUnits_Current;	// So that Masks are scrolled respective to how far the Camera did, different scroll rates (2x rows, 2x rows+) have different apparetn speeds for masks / clouds compared to map



		#region Adjust Camera Y Position
		if (CameraMoving) {
			CameraMovingTimeElapsed += timeSinceLastFrame;

			if (CameraMovingTimeElapsed >= CameraMovingTotalTime) {
				// Finished
				// Don't end with floating up point extra. Just use what we wanted baseline to be
				CameraWorldYp_InUnits_Current = CameraMovingToYp;
				CameraMoving = false;
			} else {

				// Still going
				float proportionOfTime = CameraMovingTimeElapsed / CameraMovingTotalTime;
				// Ease in and out: progress is multiplied by sin(p*180°). For example, p = 0.25
				// gives 0.25*0.707 = 0.177, p = 0.5 gives exactly 0.5, and the second half mirrors
				// the first around 0.5.
				if (proportionOfTime < 0.5f) {
					float alterByFactor = Mathf.Sin (proportionOfTime * 2 * 90 * Mathf.Deg2Rad);
					proportionOfTime *= alterByFactor;
				} else {
					float alterByFactor = Mathf.Sin ((1f - proportionOfTime) * 2 * 90 * Mathf.Deg2Rad);
					proportionOfTime = 1f - proportionOfTime;
					proportionOfTime *= alterByFactor;
					proportionOfTime = 1f - proportionOfTime;
				}

				float totalDist = CameraMovingToYp - CameraMovingFromYp;
				CameraWorldYp_InUnits_Current = CameraMovingFromYp + (totalDist * proportionOfTime);
			}
		}

		// Only Y is driven here. X and Z keep whatever the camera already had.
		Vector3 newCameraPos = new Vector3 (Camera.main.transform.position.x, CameraWorldYp_InUnits_Current, Camera.main.transform.position.z);
		Camera.main.transform.position = newCameraPos;
		#endregion





		TimeLastFrame = currentSysTime;
		TimerValid = true;
	}


	public float getCameraYPos() {
		return CameraWorldYp_InUnits_Current;
	}

	public float getDistanceScrolledThisFrame() {
		return (CameraWorldYp_InUnits_PrevFrame - CameraWorldYp_InUnits_Current);
	}

	public float getCurrentCtrTileAsProportionOfFullMap() {

		// Returns 0 at the low limit and 1 at the high limit. It can go outside 0..1 if the camera
		// passes either limit.
		return (CameraWorldYp_InUnits_Current - CameraWorldYp_Limit_LowUnits) / (CameraWorldYp_Limit_HighUnits - CameraWorldYp_Limit_LowUnits);
	}

	// Included this for Bonus water - They need clouds manager in levelparser to stop generation - to stop this, so that level can be skipped
	public bool areEdgeMasksRequired() {
		// Exact float comparison. This is true only after the height clamp in Awake changed the
		// actual width.
		if (ScreenVisibleWidthHalf_InUnits != ScreenActualWidthHalf_InUnits) {
			return true;
		}
		return false;
	}

	// Gets the Map line positions to come away from sides
	public float getEdgeMaskUnitWidthPerSide() {
		if (!areEdgeMasksRequired ()) {
			return 0f;
		}
		return ScreenActualWidthHalf_InUnits - ScreenVisibleWidthHalf_InUnits;
	}


	public float getViewVisibleWidthUnits() {
		return ScreenVisibleWidthHalf_InUnits * 2f;
	}

	public float getView_ActualWidthUnits() {
		return ScreenActualWidthHalf_InUnits * 2f;
	}

	// Anything tied to height of the screen doesn't need to be a visible version - this should always be 12 units
	public float getViewHeightUnits() {
		return ScreenHeightHalf_InUnits * 2f;
	}




	public float getViewVisibleLeftEdge() {
		return -ScreenVisibleWidthHalf_InUnits;
	}

	public float getView_ActualLeftEdge() {
		return -ScreenActualWidthHalf_InUnits;
	}

	public float getViewVisibleRightEdge() {
		return ScreenVisibleWidthHalf_InUnits;
	}

	public float getView_ActualRightEdge() {
		return ScreenActualWidthHalf_InUnits;
	}

	// Edges are measured from the CENTRE of the screen
	public float getViewBottomEdge() {
		return -ScreenHeightHalf_InUnits;
	}

	public float getViewTopEdge() {
		return ScreenHeightHalf_InUnits;
	}

	public float getMapBottomGroundLine() {
		return MAP_BOTTOM_GROUND_ROW_POSITION;
	}

	public float getMapTopGroundLine() {
		return LevelSpecifics.getMapTopGroundLine (levelNumber);
	}
}
