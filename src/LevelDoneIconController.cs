/*
 * Singleton that runs the level-complete panel: Start creates a UI underlay box and 23
 * LevelDoneIconScript objects from Resources prefabs. Each LateUpdate hides everything unless
 * GameControl reports the level complete; otherwise it treats icon 0 as the master, copies its
 * score digits, gem and trophy values and seconds remaining to the others, and advances every icon
 * a stage when icon 0 reports a finished score, gem or time stage. At stage 7 it reads touch,
 * mouse, axis and button input, and a confirm starts the exit and curtain close; at stage 9 it
 * asks GameControl for the next level once curtains finish. On level 16 it also spawns random
 * fireworks.
 */
using UnityEngine;
using System;

public class LevelDoneIconController : MonoBehaviour {


	public static LevelDoneIconController Instance;

	/// <summary>
	/// Icons are indexed 0 to 22; LateUpdate never activates 17 or 18, and 19 serves as the hotspot
	/// for pointer tests.
	/// </summary>
	private static int TOTAL_ICONS = 23;

	public GameObject[] LevelDoneIcons;
	public GameObject underlayBox;

	/// <summary>
	/// Selection index stepped by the horizontal axis and clamped to 0..2.
	/// </summary>
	private int currentSelection;

	/// <summary>
	/// -1 before any icon appears, 0 once one is activated, 8 after startDisappearing, which uses
	/// that value to run only once.
	/// </summary>
	private int currentStage;

	private bool switchToNextLevel;
	
	/// <summary>
	/// Previous axis reading; the selection moves only when the axis leaves zero, so holding a
	/// direction steps once.
	/// </summary>
	private float lastHAxisValue;
	/// <summary>
	/// Becomes true after the pointer first moves and stays true; mouse clicks are ignored until
	/// then.
	/// </summary>
	private bool mouseDeltaDetected;
	
	/// <summary>
	/// Set from the first polled pointer position only; later movement is measured against this
	/// reading.
	/// </summary>
	private float lastMouseX;
	private float lastMouseY;
	private bool mouseXYPolled;

	private float timeTillNextFirework;



	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}
	
	private void Start()
	{
		// Underlay and icons are created here in Start rather than Awake, after other singletons
		// such as PersistentLocalScript and GameControl are read below.
		GameObject underlayPref = Resources.Load("Prefabs/InGameObjects/SingleObjects/UIUnderlayBox") as GameObject;
		underlayBox = GameObject.Instantiate(underlayPref) as GameObject;
		underlayBox.GetComponent<UIUnderlayBoxScript>().deactivateUnderlayBox();

		GameObject iconPref = Resources.Load("Prefabs/InGameObjects/ArrayObjects/LevelDoneIcon") as GameObject;

		LevelDoneIcons = new GameObject[TOTAL_ICONS];

		long initialScore = PersistentLocalScript.Instance.GetCurrentScore();
		int totalGemsCollected = GameControl.Instance.getTotalGemsCollected();


		for (int i=0;i<TOTAL_ICONS;i++)
		{
			LevelDoneIcons[i] = GameObject.Instantiate(iconPref) as GameObject;
			// Built with placeholder time 10 and flat time score 0, then deactivated; real values
			// are supplied when the level completes.
			LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().setIconType(i,
				initialScore,
				totalGemsCollected,
				10,				// Time remaining
				0				// Flat Time remaining score
			);
			LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().deactivateIcon();
		}


		// Icon 0 becomes the master whose state is copied to all other icons in LateUpdate.
		LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().SetAsZeroIndexElement();

		currentSelection = LevelDoneIconScript.SELECT_NEXT;
		currentStage = -1;
		switchToNextLevel = false;

		lastHAxisValue = 0f;
		mouseDeltaDetected = false;
		
		mouseXYPolled = false;

		timeTillNextFirework = 0f;
	}



	private void LateUpdate()
	{
		if (LevelDoneIcons!=null)
		{
			bool levelComplete = GameControl.Instance.isLevelCompleteSetToTrue();

			for (int i=0;i<LevelDoneIcons.Length;i++)
			{
				if (LevelDoneIcons[i]!=null)
				{
					// The selection is pushed to every icon each frame, whether or not it is
					// active.
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().setCurrentSelection(currentSelection);
				
					if (levelComplete==false)
					{
						LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().deactivateIcon();
					}
					else
					{
						// Only inactive icons are reconfigured, so each picks up the live score,
						// gem count and floored time remaining (12.8 s becomes 12) once per
						// activation.
						if (LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().isIconActivated()==false
							&& i!=17
							&& i!=18)
						{
							int timeRemainingForIcons = (int)(Mathf.Floor(BikeMaster.Instance.getTotalTimeRemainingAtEndLevel()));

							LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().setIconType(i,
								PersistentLocalScript.Instance.GetCurrentScore(),
								GameControl.Instance.getTotalGemsCollected(),
								timeRemainingForIcons,
								1000			// Flat Time remaining score
							);
							LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().activateIcon();
							currentStage = 0;
						}

						if (underlayBox.GetComponent<UIUnderlayBoxScript>().isUnderlayBoxOnScreen()==false)
						{
							// Underlay is 12 by 10 units at the origin, with timings taken from
							// stage table entries 0 and 8 truncated to whole numbers.
							underlayBox.GetComponent<UIUnderlayBoxScript>().activateUnderlayBox(
								0f, 0f, 12f, 10f,
								(int)(LevelDoneIconScript.TIME_FOR_EACH_STAGE[0]),
							 	(int)(LevelDoneIconScript.TIME_FOR_EACH_STAGE[8]));
						}
					}
				}
			}



			if (levelComplete==false)
			{
				underlayBox.GetComponent<UIUnderlayBoxScript>().deactivateUnderlayBox();
			}
			else
			{
				// On level 16 a firework spawns every 0.05 to 0.25 seconds while the panel is up.
				if (PersistentLocalScript.Instance.GetSelectedLevelNumber()==16)
				{
					timeTillNextFirework = timeTillNextFirework - Time.deltaTime;
					if (timeTillNextFirework<=0f)
					{
						timeTillNextFirework = UnityEngine.Random.Range(0.05f, 0.25f);
						addEndGameFirework();
					}
				}

				// Stage is read before the transitions below, so the stage 7 and 9 checks use this
				// frame's starting stage.
				int readStage = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().GetCurrentStage();

				int readTransferDigit8 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit8();
				int readTransferDigit7 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit7();
				int readTransferDigit6 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit6();
				int readTransferDigit5 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit5();

				int readTransferDigit4 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit4();
				int readTransferDigit3 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit3();
				int readTransferDigit2 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit2();
				int readTransferDigit1 = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTransferDigit1();

				float readGem1Scale = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem1Scale();
				float readGem2Scale = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem2Scale();
				float readGem3Scale = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem3Scale();
				float readTrophyScale = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTrophyScale();

				float readGem1Alpha = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem1Alpha();
				float readGem2Alpha = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem2Alpha();
				float readGem3Alpha = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getGem3Alpha();
				float readTrophyAlpha = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getTrophyAlpha();

				int readSecsRemaining = LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().getSecsRemaining();



				// Copying the master's values to icons 1 to 22 keeps every icon showing the same
				// count-up.
				for (int i=1;i<LevelDoneIcons.Length;i++)
				{
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().receiveTransferredScore(
						readTransferDigit8,
						readTransferDigit7,
						readTransferDigit6,
						readTransferDigit5,
						readTransferDigit4,
						readTransferDigit3,
						readTransferDigit2,
						readTransferDigit1
					);
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().receiveGemAndTrophyScales(
						readGem1Scale, readGem2Scale, readGem3Scale, readTrophyScale
					);
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().receiveGemAndTrophyAlphas(
						readGem1Alpha, readGem2Alpha, readGem3Alpha, readTrophyAlpha
					);
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().receiveTimeRemaining(readSecsRemaining);
				}
				
				// The three checks are independent, so if icon 0 reports several finished stages
				// in one frame, every icon advances more than one stage.
				if (LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().isScoreTransferDone()==true)
				{
					LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().notifyScoreTransferDoneHandled();
					for (int i=0;i<LevelDoneIcons.Length;i++)
					{
						LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().moveToNextStage();
					}
				}
				
				if (LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().isGemStageDone()==true)
				{
					LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().notifyGemStageDoneHandled();
					for (int i=0;i<LevelDoneIcons.Length;i++)
					{
						LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().moveToNextStage();
					}
				}
				
				if (LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().isTimeStageDone()==true)
				{
					LevelDoneIcons[0].GetComponent<LevelDoneIconScript>().notifyTimeStageDoneHandled();
					for (int i=0;i<LevelDoneIcons.Length;i++)
					{
						LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().moveToNextStage();
					}
				}
				
				if (readStage==9)
				{
					// Stage 9 waits for the curtain close begun in startDisappearing before
					// switching levels.
					if (GameControl.Instance.areCurtainsCompleted()==true)
					{
						GameControl.Instance.GetComponent<GameControl>().LevelEnd_UserWantsToPlayNextLevel();
					}
				}
				else if (readStage==7)
				{
					bool inputTouch = false;
					bool inputMouse = false;

					int highlightIndex = 19;

					if (Input.touchSupported==true)
					{
						if (Input.touchCount>0)
						{
							inputTouch = true;
							for (int i=0;i<Input.touchCount;i++)
							{
								float readMouseXp = Input.mousePosition.x;
								float readMouseYp = Input.mousePosition.y;
								// Pixel position to world units: divide by screen size, shift so
								// the centre is 0, scale by the view size, add camera Y; pixel
								// (960, 540) on a 1920 by 1080 screen maps to (0, cameraY).
								readMouseXp = readMouseXp / (float)Screen.width;
								readMouseYp = readMouseYp / (float)Screen.height;
								readMouseXp = readMouseXp - 0.5f;
								readMouseYp = readMouseYp - 0.5f;
								readMouseXp = readMouseXp * CameraPlacement.Instance.getViewVisibleWidthUnits();
								readMouseYp = readMouseYp * CameraPlacement.Instance.getViewHeightUnits();
								readMouseYp = readMouseYp + CameraPlacement.Instance.getCameraYPos();
								
								for (int s=0;s<LevelDoneIcons.Length;s++)
								{
									if (LevelDoneIcons[s].GetComponent<LevelDoneIconScript>().isIconActivated()==true)
									{
										LevelDoneIcons[s].GetComponent<LevelDoneIconScript>().setCurrentSelection(currentSelection);
									}
								}
								
								if (LevelDoneIcons[highlightIndex].GetComponent<LevelDoneIconScript>().isPointWithinHotspot(readMouseXp,readMouseYp)==true)
								{
									switchToNextLevel = true;
									startDisappearing();
								}
							}
						}
					}

					// The mouse is read only when no touch was seen this frame.
					if (inputTouch==false)
					{
						if (Input.mousePresent==true)
						{
							float readMouseXp = Input.mousePosition.x;
							float readMouseYp = Input.mousePosition.y;
							readMouseXp = readMouseXp / (float)Screen.width;
							readMouseYp = readMouseYp / (float)Screen.height;
							readMouseXp = readMouseXp - 0.5f;
							readMouseYp = readMouseYp - 0.5f;
							readMouseXp = readMouseXp * CameraPlacement.Instance.getViewVisibleWidthUnits();
							readMouseYp = readMouseYp * CameraPlacement.Instance.getViewHeightUnits();
							readMouseYp = readMouseYp + CameraPlacement.Instance.getCameraYPos();
							if (mouseXYPolled==false)
							{
								lastMouseX = readMouseXp;
								lastMouseY = readMouseYp;
								mouseXYPolled = true;
							}
							else
							{
								float mouseDeltaX = readMouseXp - lastMouseX;
								float mouseDeltaY = readMouseYp - lastMouseY;
								// Any change from the first reading enables mouse handling from
								// then on.
								if (mouseDeltaX!=0f || mouseDeltaY!=0f)
								{
									mouseDeltaDetected = true;
								}
								if (mouseDeltaDetected==true)
								{
									for (int i=0;i<LevelDoneIcons.Length;i++)
									{
										if (LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().isIconActivated()==true)
										{
											LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().setCurrentSelection(currentSelection);
										}
									}
									
									if (Input.GetMouseButton(0)==true)
									{
										// A held left button sets inputMouse, which skips the
										// keyboard and gamepad path below.
										inputMouse = true;
										
										if (LevelDoneIcons[highlightIndex].GetComponent<LevelDoneIconScript>().isPointWithinHotspot(readMouseXp,readMouseYp)==true)
										{
											switchToNextLevel = true;
											startDisappearing();
										}
										else
										{
											switchToNextLevel = true;
											startDisappearing();
										}
									}
								}
							}
						}
					}
					if (inputMouse==false)
					{
						float deltaVal = Input.GetAxis("Horizontal");
						
						// Steps only on the frame the axis leaves zero; pressing right at
						// selection 2 keeps it at 2.
						if (lastHAxisValue==0f)
						{
							if (deltaVal<0)
							{
								currentSelection = currentSelection - 1;
								if (currentSelection<0)
								{
									currentSelection = 0;
								}
							}
							if (deltaVal>0f)
							{
								currentSelection = currentSelection + 1;
								if (currentSelection>2)
								{
									currentSelection = 2;
								}
							}
						}
						lastHAxisValue = deltaVal;
						
					
						// Any of these four buttons confirms, so held buttons rely on
						// startDisappearing's stage guard to act once.
						if (Input.GetButton("Jump") || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3"))
						{
							switchToNextLevel = true;
							startDisappearing();
						}
					}
				}
			}
		}	
	}
	

	private void startDisappearing()
	{
		// Guard so input repeated over several frames closes curtains, advances icons, plays the
		// sound and hides the underlay only once.
		if (currentStage!=8)
		{
			currentStage = 8;
			GameControl.Instance.prepareCurtainsForClosing();
			
			for (int i=0;i<LevelDoneIcons.Length;i++)
			{
				// Only activated icons are advanced to their exit stage.
				if (LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().isIconActivated()==true)
				{
					LevelDoneIcons[i].GetComponent<LevelDoneIconScript>().moveToNextStage();
				}
			}



			float readPitch = 1.10f;

			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02,readPitch);

			underlayBox.GetComponent<UIUnderlayBoxScript>().startDisappearing();
		}
	}

	private void addEndGameFirework()
	{
		// X spans about -0.3725 to 0.3775 of the visible width; with a width of 20 that is -7.45
		// to 7.55. Y does the same with view height, then adds camera Y.
		float xVal = UnityEngine.Random.Range(0f, CameraPlacement.Instance.getViewVisibleWidthUnits()*0.75f);
		xVal = xVal - (CameraPlacement.Instance.getViewVisibleWidthUnits()*0.3725f);

		float yVal = UnityEngine.Random.Range(0f, CameraPlacement.Instance.getViewHeightUnits()*0.75f);
		yVal = yVal - (CameraPlacement.Instance.getViewHeightUnits()*0.3725f);
		yVal = yVal + CameraPlacement.Instance.getCameraYPos();

		// Values 0 to 15 choose a sparkle type with an index of 0 to 3; every higher value falls
		// to the fruit sparkles in the final branch.
		int randPick = Mathf.FloorToInt(UnityEngine.Random.Range(0f,38f));
		if (randPick>=0 && randPick<=3)
		{
			int frameNum = randPick;
			SparkleController.Instance.addSparklesForFrameCollected(frameNum,xVal,yVal);
		}
		else if (randPick>=8 && randPick<=11)
		{
			int frameNum = randPick - 8;
			SparkleController.Instance.addSparklesForComponentCollected(frameNum,xVal,yVal);
		}
		else if (randPick>=4 && randPick<=7)
		{
			int frameNum = randPick - 4;
			SparkleController.Instance.addSparklesForComponentCollected(frameNum,xVal,yVal);
		}
		else if (randPick>=12 && randPick<=15)
		{
			int frameNum = randPick - 12;
			SparkleController.Instance.addSparklesForComponentCollected(frameNum,xVal,yVal);
		}
		else
		{
			// Both picks are floors of random floats, so A ranges from -2 and B from -1 up to
			// about 4.
			int randPickA = Mathf.FloorToInt(UnityEngine.Random.Range(-2f,5f));
			int randPickB = Mathf.FloorToInt(UnityEngine.Random.Range(-1f,5f));
			SparkleController.Instance.addSparklesForFruitCollected(randPickB,randPickA,xVal,yVal);
		}
	}
}
