/*
 * Keeps a fixed pool of flying score elements and launches one for each scored event. Awake makes
 * the first instance the shared Instance and fills the pool with disabled copies of a prefab.
 * addScore credits the points to GameControl, takes the first free slot from findFirstDisabledItem
 * and hands that element its path, scale and timing. Each element runs and ends its own animation,
 * and LateUpdate clears the live flag of any slot whose element has switched itself off, which
 * frees the slot again.
 */
using UnityEngine;

public class FlyingScoreController : MonoBehaviour 
{
	public static int POOL_SIZE = 30;
	public static FlyingScoreController Instance;
	/// <summary>
	/// Parallel to ScoreItems: true while that slot's element is animating; set by addScore and
	/// cleared by LateUpdate.
	/// </summary>
	private bool[] scoreItemLive;
	
	public GameObject[] ScoreItems;
	
	
	
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this) 
		{
			// Later copies destroy themselves, so only one pool is ever built.
			Destroy (gameObject);  
		}	
		
		if (Instance == this)
		{
			GameObject go = Resources.Load("Prefabs/InGameObjects/ArrayObjects/FlyingScoreElement") as GameObject;
			ScoreItems = new GameObject[POOL_SIZE];
			scoreItemLive = new bool[POOL_SIZE];
			
			for (int si = 0; si < POOL_SIZE; si++)
			{
				scoreItemLive[si] = false;
				ScoreItems[si] = (GameObject)Instantiate(go);
				ScoreItems[si].GetComponent<FlyingScoreScript>().DisableItem();
			}
		}
		
	}
	
	public int findFirstDisabledItem()
	{
		int foundItem = -1;
		for (int fd = 0; fd < scoreItemLive.Length; fd++)
		{
			if (scoreItemLive[fd] == false && ScoreItems[fd] != null)
			{
				foundItem = fd;
				// Forcing the index to the length ends the loop at the first free slot; -1 comes
				// back when all 30 slots are live.
				fd = scoreItemLive.Length;
			}
		}
		
		return foundItem;
	}
	
	

	void LateUpdate () 
	{
		
		if (ScoreItems != null && ScoreItems.Length == scoreItemLive.Length)
		{	
			
			for (int i = 0; i < ScoreItems.Length; i++)
			{
				
				if (scoreItemLive[i] == true && ScoreItems[i] != null)
				{
					
					// Elements turn themselves off in their own Update when their time runs out,
					// so this only brings the flag into line afterwards.
					if (ScoreItems[i].GetComponent<FlyingScoreScript>().isLiveOnScreen() == false)
					{
						scoreItemLive[i] = false;
					}
					
					
				}
				
			}
			
		}
		
	}
	
	
	public void addScore(int pScoreType, float pMapXPStart, float pMapYPStart, float pTimeToExistFor, float pTimeVarianceRange)
	{
		//first add to the score
		
		if (pScoreType >= 0 && pScoreType <= 15)
		{
			int actualScoreValue = FlyingScoreScript.SCORE_VALUES[pScoreType];
			GameControl.Instance.addScore(actualScoreValue);
		}
		
		float xPStart = pMapXPStart;
		// Default target is half a unit below the top of the camera view; for example, camera y 20
		// with a view 10 units high gives 24.5.
		float yPStart = CameraPlacement.Instance.getCameraYPos() + CameraPlacement.Instance.getViewHeightUnits()*0.5f - 0.5f;
		// Types above 15 fly toward the left edge of the fuse bar instead of the top of the view.
		if (pScoreType > 15)
		{
			xPStart = 0f;
			yPStart = UIFuseBarLftEdge.Instance.getYP();
		}
		
		
		if (pScoreType < 0) { pScoreType = 0; }
		if (pScoreType > 18) { pScoreType = 18; }
		
		int xCurveType = Accelerator.CURVE_ACCEL;
		int yCurveType = Accelerator.CURVE_DECEL;
		int alphaCurveType = Accelerator.CURVE_ACCEL;
		int scaleCurveType = Accelerator.CURVE_DECEL_LASTQUARTER;
		
		int startScale1 =  Accelerator.CURVE_ACCEL_LASTQUARTER;

		if (pScoreType >= 16) { yCurveType = Accelerator.CURVE_ACCEL; }
		
		
		
		
		float startScale = FlyingScoreScript.SCORE_START_SCALES[pScoreType];
		float endScale = 0.25f;
		
		// When no slot is free the points are still counted, but no flying element is shown.
		int foundItem = findFirstDisabledItem();
		if (foundItem >= 0 && foundItem < POOL_SIZE && foundItem < ScoreItems.Length && foundItem < scoreItemLive.Length && ScoreItems[foundItem] != null)
		{
			float timeVariance = Random.Range(-pTimeVarianceRange, pTimeVarianceRange);
			ScoreItems[foundItem].GetComponent<FlyingScoreScript>().receiveData(pMapXPStart, pMapYPStart, xPStart, yPStart, xCurveType, yCurveType, pScoreType, 
					startScale, endScale, scaleCurveType, 1f, 0f, startScale1, pTimeToExistFor);
			scoreItemLive[foundItem] = true;
		}
		
		
	} // end of addScore
	
	
	
	
} /// end of class
