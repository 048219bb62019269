/*
 * Runs the game-over choice screen as a singleton: three icons from one prefab plus an underlay
 * box, all created hidden. While GameControl reports game over, each LateUpdate wakes the icons,
 * the underlay and the game-over text, and derives the screen stage from the icons' own states.
 * While awaiting input it reads touch, mouse, axis and buttons to choose between returning to the
 * intro and replaying. A choice calls startDisappearing, which sets the icons, underlay, text and
 * curtains leaving. Once every active icon has finished and the curtains are done, it hands the
 * chosen route to GameControl.
 */
using UnityEngine;

public class GameOverIconController : MonoBehaviour
{
	/// <summary>
	/// Sets how many icons are built; each loop index is passed to setIconType, so the icons take
	/// types 0 to 2, matching AVAILABLE_ICONS.
	/// </summary>
	private static int TOTAL_ICONS = 3;

	//GameObject
	public static GameOverIconController Instance = null;
	public	GameObject [] GameOverIcons = null;
	public	GameObject underlayBox = null;

	/// <summary>
	/// Holds the selection: 0 means back to intro and 1 means replay. It starts at 1 and is pushed
	/// to every icon each frame.
	/// </summary>
	int currentSelection;
	//false allows us to click straight on 2. True forces a choice
	bool nextLevelLocked;

	//Screen Stages
	//intro
	bool appearing;
	//await action
	bool awaitinginput;
	//leaving
	bool disappearing;
	//and all but one hidden
	bool disappearcomplete;
	//splits away select options from going into menu or next level

	bool switchToIntro;
	/// <summary>
	/// Records the route picked. At hand-off, switchToIntro true goes to the intro; otherwise,
	/// including when neither flag is set, the level replays.
	/// </summary>
	bool switchToReplay;

	/// <summary>
	/// Keeps the previous horizontal axis reading, so a held axis changes the selection once, only
	/// when it leaves rest.
	/// </summary>
	float lastHAxisValue;

	/// <summary>
	/// Set when the pointer moves between polls and cleared by axis input, so a resting mouse does
	/// not override a keyboard selection.
	/// </summary>
	bool mouseDeltaDetected;
	float lastMouseX;
	float lastMouseY;
	/// <summary>
	/// Stays false until the first mouse reading, so that first frame only stores a position and
	/// never counts as movement.
	/// </summary>
	bool mouseXYPolled;
	
    public enum AVAILABLE_ICONS
    {
        BACK_TO_INTRO		= 0x00,
        REPLAY_LEVEL		= 0x01,
		HIGHLIGHT			= 0x02
    }


	// Start is called before the first frame update
	void Awake()
    {
		// CHECK FOR OTHER INSTANCES
		if (Instance == null)
		{
			// IF NO INSTANCE, SAVE AS THIS
			Instance = this;
		}
		else if(Instance != this)
		{
			// IF INSTANCE ALREADY EXISTS, DESTROY
			Destroy(this.gameObject);
		}

		// IF THIS IS INSTANCE
		if (Instance == this)
		{
			//GameObject
			GameObject underlayboxPrefab = Resources.Load("Prefabs/InGameObjects/SingleObjects/UIUnderlayBox") as GameObject;
			// The underlay and icons start hidden; LateUpdate shows them once game over is
			// flagged.
			underlayBox = Instantiate(underlayboxPrefab);
			underlayBox.GetComponent<UIUnderlayBoxScript>().deactivateUnderlayBox();

			int iLoop;
			//GameObject
			GameObject gameOverIconPrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/GameOverIcon") as GameObject;
			GameOverIcons = new GameObject[TOTAL_ICONS];

			for (iLoop = 0; iLoop < TOTAL_ICONS; iLoop++) {
				GameOverIcons[iLoop] = Instantiate(gameOverIconPrefab);
				GameOverIcons[iLoop].GetComponent<GameOverIconScript>().setIconType(iLoop);
				GameOverIcons[iLoop].GetComponent<GameOverIconScript>().deactivateIcon();
			}

			currentSelection = 1;
			nextLevelLocked = true;
			appearing = false;
			awaitinginput = false;
			disappearing = false;
			disappearcomplete = false;
			switchToIntro = false;
			switchToReplay = false;
			lastHAxisValue = 0.0f;

			mouseDeltaDetected = false;
			mouseXYPolled = false;
		}
    }

	// Update is called once per frame
	void LateUpdate()
    {
		int iLoop;
		bool gameOverIsActive = false;
		bool thisIsActive;

		if (GameOverIcons != null) {
			for (iLoop = 0; iLoop < GameOverIcons.Length; iLoop++) {
				thisIsActive = false;
				if (GameOverIcons [iLoop] != null) {
					//GameObject
					GameOverIcons[iLoop].GetComponent<GameOverIconScript>().setCurrentSelection(currentSelection);
					//GameObject
					if (GameControl.Instance.isGameOverSetToTrue()) {
						// GameControl's flag is the same for every icon, so the three are shown or
						// hidden together. An icon found inactive here restarts the screen: the
						// stage returns to appearing, and the underlay and text are started if the
						// box is not on screen.
						gameOverIsActive = true;
						thisIsActive = true;
					}

					if (!thisIsActive) {
						//GameObject
						GameOverIcons[iLoop].GetComponent<GameOverIconScript>().deactivateIcon();
					} else 
					{
						//not running??? OK, WAKE IT UP
						//GameObject
						if (!GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isIconActivated())
						{
							//GameObject
							GameOverIcons[iLoop].GetComponent<GameOverIconScript>().activateIcon();
							appearing = true;
							awaitinginput = false;
							disappearing = false;
							disappearcomplete = false;
						}

						//GameObject
						if (!underlayBox.GetComponent<UIUnderlayBoxScript>().isUnderlayBoxOnScreen())
						{
							//GameObject
							underlayBox.GetComponent<UIUnderlayBoxScript>().activateUnderlayBox(0.0f, 0.0f, 14.0f, 8.0f, 
								//GameObject
								GameOverIconScript.APPEAR_TIME, GameOverIconScript.DISAPPEAR_TIME);

							//GameObject
							GameOverTextController.Instance.startAppearing(GameOverIconScript.APPEAR_TIME);
						}
					}
				}
			}
			
			// Outside game over the underlay is hidden; the icons were already deactivated in the
			// loop above.
			if (!gameOverIsActive) {
				//GameObject
				underlayBox.GetComponent<UIUnderlayBoxScript>().deactivateUnderlayBox();
			} else
			{
				// Counts active icons per state. The stage flags change only when every active
				// icon shares one state, so a mixed frame keeps the previous stage.
				int iAppearingNum = 0;
				int iAwaitingInputNum = 0;
				int iDisappearingNum = 0;
				int iDisappearinyCompleteNum = 0;
				int iActiveIconsNum = 0;

				//GameObject
				for (iLoop = 0; iLoop < GameOverIcons.Length; iLoop++) {
					// The state checks run in this order and are exclusive, so an icon reporting
					// several states counts only for the first.
					if (GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isIconActivated()) {
						iActiveIconsNum++;
						if (GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isAppearing()) {
							iAppearingNum++;
						} else if (GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isAwaitingInput()) {
							iAwaitingInputNum++;
						} else if (GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isDisappearing()) {
							iDisappearingNum++;
						} else if (GameOverIcons[iLoop].GetComponent<GameOverIconScript>().isDisappearComplete()) {
							iDisappearinyCompleteNum++;
						}
					}
				}

				if (iActiveIconsNum > 0) {
					if (iAppearingNum == iActiveIconsNum) {
						appearing = true;
						awaitinginput = false;
						disappearing = false;
						disappearcomplete = false;
					} else if (iAwaitingInputNum == iActiveIconsNum){
						appearing = false;
						awaitinginput = true;
						disappearing = false;
						disappearcomplete = false;
					} else if (iDisappearingNum == iActiveIconsNum){
						appearing = false;
						awaitinginput = false;
						disappearing = true;
						disappearcomplete = false;
					} else if (iDisappearinyCompleteNum == iActiveIconsNum){
						appearing = false;
						awaitinginput = false;
						disappearing = false;
						disappearcomplete = true;
					}
				}

				// Leaves only when the icons have gone and GameControl reports the curtains
				// completed; until then it re-checks every frame.
				if (disappearcomplete) {
					if (GameControl.Instance.areCurtainsCompleted()) {
						if (switchToIntro) {
							//GameObject
							GameControl.Instance.GetComponent<GameControl>().LevelEnd_UserWantsToGoToIntro();
						} else {
							//GameObject
							GameControl.Instance.GetComponent<GameControl>().LevelEnd_UserWantsToReplayLevel();
						}
					}
				} else
				{
					if (awaitinginput) {						
						bool pointerDetected = false;
						bool screenPointDetected = false;
						//UI interaction. Generate screen location from null pointer event, let the buttons handle their own behaviour, add a mouse-only delta check for proper mouse interaction so it doesn't conflict with key handler
						//mobile or otherwise touchscreen tapping
						int iPrimaryTouches;
						int iSecondaryTouches;
						int iPrimaryID;
						int iSecondaryID;

						iPrimaryTouches = 0;
						// Gives the icon slots tested for hits: slot 0 picks the intro and slot 1
						// picks replay.
						iSecondaryTouches = 1;
						// Remembers the selection at the start of the frame, so a change can
						// trigger a sound below.
						iPrimaryID = currentSelection;

						// Any touch takes over this frame and skips the mouse branch.
						if (Input.touchSupported && Input.touchCount > 0)
						{
							int iTouchLoop;
							screenPointDetected = true;
							for(iTouchLoop = 0; iTouchLoop < Input.touchCount; iTouchLoop++)
							{
								//initial check to see if our display options have moved to underneath our finger
								float fX = Input.mousePosition.x;
								float fY = Input.mousePosition.y;

								// Normalises the position to -0.5 to 0.5 and scales it by the view
								// size, then shifts it by camera y to get world units. On a
								// 1000-pixel-wide screen with a 14-unit view, x 750 becomes 0.25
								// and then 3.5.
								fX /= Screen.width;
								fY /= Screen.height;
								fX -= 0.5f;
								fY -= 0.5f;
								fX *= CameraPlacement.Instance.getViewVisibleWidthUnits();
								fY *= CameraPlacement.Instance.getViewHeightUnits();
								fY += CameraPlacement.Instance.getCameraYPos();

								// Left of centre selects the intro and right of centre selects
								// replay.
								if (fX < 0.0f) {
									currentSelection = 0;
								} else {
									currentSelection = 1;
								}


								for (iLoop = 0; iLoop < GameOverIcons.Length; iLoop++) {
									if (GameOverIcons [iLoop].GetComponent<GameOverIconScript> ().isIconActivated ()) {
										GameOverIcons [iLoop].GetComponent<GameOverIconScript>().setCurrentSelection(currentSelection);
									}
								}

								// A hit on an icon's hotspot chooses that route and starts the
								// exit.
								if (GameOverIcons [iPrimaryTouches].GetComponent<GameOverIconScript> ().isPointWithinHotspot (fX, fY)) {
									switchToIntro = true;
									startDisappearing();
								} else if (GameOverIcons [iSecondaryTouches].GetComponent<GameOverIconScript> ().isPointWithinHotspot (fX, fY)) {
									switchToReplay = true;
									startDisappearing ();
								} 
							}
						}

						//mouse interface - better with touch for not haveing to calculate where the mouse is hovering
						if (!screenPointDetected) {
							//using mouse
							if (Input.mousePresent) {
								//mouse movement, hand along behind the anchors
								float fX = Input.mousePosition.x;
								float fY = Input.mousePosition.y;

								//scale out to full screen
								fX /= Screen.width;
								fY /= Screen.height;

								//consistent to bottom left = 0.0, 0.0
								fX -= 0.5f;
								fY -= 0.5f;

								//convert to world positions
								fX *= CameraPlacement.Instance.getViewVisibleWidthUnits();
								fY *= CameraPlacement.Instance.getViewHeightUnits();
								fY += CameraPlacement.Instance.getCameraYPos();

								// The selection follows the mouse only after it has moved; the
								// movement flag then stays set until axis input clears it.
								if (mouseXYPolled) {
									float fXDelta = fX - lastMouseX;
									float fYDelta = fY - lastMouseY;
									if (fXDelta != 0.0f) {
										mouseDeltaDetected = true;
									} else if (fYDelta != 0.0f) {
										mouseDeltaDetected = true;
									}
									if (mouseDeltaDetected) {
										if (fX < 0.0f) { 
											currentSelection = 0;
										} else {							
											currentSelection = 1;
										}

										for (iLoop = 0; iLoop < GameOverIcons.Length; iLoop++) {
											if (GameOverIcons [iLoop].GetComponent<GameOverIconScript> ().isIconActivated ()) {
												GameOverIcons [iLoop].GetComponent<GameOverIconScript> ().setCurrentSelection (currentSelection);
											}
										}

										// Holding the left button picks the icon under the cursor,
										// or otherwise the side the cursor is on, so any press
										// makes a choice. It also sets pointerDetected, which
										// skips the keyboard check.
										if (Input.GetMouseButton (0)) {
											pointerDetected = true;
											if (GameOverIcons [iPrimaryTouches].GetComponent<GameOverIconScript> ().isPointWithinHotspot (fX, fY)) {
												switchToIntro = true;
												startDisappearing ();
											} else if (GameOverIcons [iSecondaryTouches].GetComponent<GameOverIconScript> ().isPointWithinHotspot (fX, fY)) {
												switchToReplay = true;
												startDisappearing ();
											} else {
												if (currentSelection == 0) {
													switchToIntro = true;
													startDisappearing ();
												} else if (currentSelection == 1) {
													switchToReplay = true;
													startDisappearing ();
												}
											}
										}
									}
								}
								lastMouseX = fX;
								lastMouseY = fY;

								mouseXYPolled = true;
							}
						}

						// Keyboard and controller are read only when no mouse press happened this
						// frame.
						if (!pointerDetected) {
							//use keybd / game controller
							float fAxisHCtl = Input.GetAxis("Horizontal");
							// The selection moves only on the frame the axis leaves zero: holding
							// left reads -1 every frame, but only the first reading acts.
							if (lastHAxisValue == 0.0f) {
								if (fAxisHCtl != 0.0f) {
									mouseDeltaDetected = false;
								}
								if (fAxisHCtl < 0.0f) {
									currentSelection = 0;
								}
								if (fAxisHCtl > 0.0f) {
									currentSelection = 1;
								}
							}
							lastHAxisValue = fAxisHCtl;
							// Any of these buttons confirms the current selection.
							if (Input.GetButton("Jump") || 
								Input.GetButton("Fire1") || 
								Input.GetButton("Fire2") || 
								Input.GetButton("Fire3"))
							{
								if (currentSelection == 0) {
									switchToIntro = true;
									startDisappearing ();
								} else if (currentSelection == 1) {
									switchToReplay = true;
									startDisappearing ();
								}
							}
						}
						// A selection change this frame plays a click, at pitch 1.25 for replay
						// and 1.1 for the intro.
						if (currentSelection != iPrimaryID) {
							float fPitch = 1.1f;
							if (currentSelection == 1) {
								fPitch = 1.25f;
							}
							PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, fPitch);
						}
						
					}
				}
			}
		}
    }

	/// <summary>
	/// Takes effect only while appearing or awaiting input, so later calls after the exit starts do
	/// nothing. If several choices in one frame set both route flags, switchToIntro wins at
	/// hand-off.
	/// </summary>
	void startDisappearing()
	{
		if ((appearing) || (awaitinginput)) {
			int iLoop;
			//GameObject
			for (iLoop = 0; iLoop < GameOverIcons.Length; iLoop++) {
				//GameObject
				if (GameOverIcons [iLoop].GetComponent<GameOverIconScript> ().isIconActivated ()) {
					//GameObject
					GameOverIcons [iLoop].GetComponent<GameOverIconScript> ().startDisappearing ();
				}
			}
			//change to
			appearing = false;
			awaitinginput = false;
			disappearing = true;
			disappearcomplete = false;

			//GameObject
			underlayBox.GetComponent<UIUnderlayBoxScript>().startDisappearing();
			//GameObject
			GameOverTextController.Instance.startDisappearing(GameOverIconScript.DISAPPEAR_TIME);

			// The hand-off in LateUpdate waits for GameControl to report these curtains completed.
			GameControl.Instance.prepareCurtainsForClosing();

			// The pitch mirrors the selection click: 1.25 for replay, 1.1 otherwise.
			float fPitch = 1.1f;
			if (currentSelection == 1) {
				fPitch = 1.25f;
			}
			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, fPitch);
		}
	}
}
