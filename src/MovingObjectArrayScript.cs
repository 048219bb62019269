/*
 * Streams a level's moving objects in and out of a fixed pool as the camera scrolls. Start builds
 * 32 disabled instances of a prefab. Each LateUpdate advances the level timer, works out a band of
 * map rows around the view, and disables live objects that lie wholly outside it. It then walks
 * the level's creature map for entries inside the band and enables a free pool object for each
 * entry not already live. Last, every live object receives the shared level timer. setLevelNumber
 * chooses which level map LevelSpecifics is asked about.
 */
using UnityEngine;

public class MovingObjectArrayScript : MonoBehaviour 
{
	public static int POOL_SIZE = 32;
	
	/// <summary>
	/// Parallel to CreaturesArray: true while that slot is showing a map entry.
	/// </summary>
	private bool[] creatureLive;
	
	public GameObject[] CreaturesArray;
	
	
	private int levelNumber;
	
	private float timeSinceLevelStarted;
	
	
	void Awake()
	{
		levelNumber = 1;
	}
	
	public void setLevelNumber(int pLevel)
	{
		pLevel = LevelSpecifics.validateLevelNumber(pLevel);
		
		levelNumber = pLevel;
	}
	
	void Start () 
	{
		GameObject go = Resources.Load("Prefabs/InGameObjects/ArrayObjects/MovingObject") as GameObject;
		CreaturesArray = new GameObject[POOL_SIZE];
		creatureLive = new bool[POOL_SIZE];
	
		for (int i = 0; i < POOL_SIZE; i++)
		{
			creatureLive[i] = false;
			CreaturesArray[i] = (GameObject)Instantiate(go);
			CreaturesArray[i].GetComponent<MovingObjectScript>().disableCreature();
		}
		
		timeSinceLevelStarted = 0;
	}
	
	
	public void removeOutOfBoundsCreatures(int pLowestVisibleRow, int pHighestVisibleRow)
	{
		for (int i = 0; i < creatureLive.Length; i++)
		{
			if (creatureLive[i] == true && CreaturesArray[i] != null)
			{
				float creatureMapYpMax = CreaturesArray[i].GetComponent<MovingObjectScript>().getMapYpMax();
				float creatureMapYpMin = CreaturesArray[i].GetComponent<MovingObjectScript>().getMapYpMin();
				// An object is removed only when its vertical span does not overlap the visible
				// band at all.
				if (creatureMapYpMax < pLowestVisibleRow || creatureMapYpMin > pHighestVisibleRow)
				{
					//then CreaturesArray[i] should be disabled
					creatureLive[i] = false;
					CreaturesArray[i].GetComponent<MovingObjectScript>().disableCreature();
				}
				
				
			}
			
		}
	} //end of removeOutOfBoundsCreatures
	
	
	
	
	
	
	/// <summary>
	/// Returns the live slot already showing map entry pMapIndex, or -1; this stops an entry from
	/// being spawned twice while it stays in range.
	/// </summary>
	public int findLiveItemMatchingMapIndex(int pMapIndex)
	{
		int foundItem = -1;
		for (int fd = 0; fd < creatureLive.Length; fd++)
		{
			if (creatureLive[fd] == true && CreaturesArray[fd] != null 
					&& CreaturesArray[fd].GetComponent<MovingObjectScript>().getIndexInMap() == pMapIndex)
			{
				foundItem = fd;
				fd = creatureLive.Length;
			}
		}
		
		return foundItem;
	} //end of findLiveItemMatchingMapIndex
	
	
	public int findFirstDisabledLiveItem()
	{
		int foundItem = -1;
		for (int fd = 0; fd < creatureLive.Length; fd++)
		{
			if (creatureLive[fd] == false && CreaturesArray[fd] != null)
			{
				foundItem = fd;
				fd = creatureLive.Length;
			}
		}
	
		return foundItem;
	} // end of findFirstDisabledLiveItem
	
	
	
	
	
	void LateUpdate () 
	{
		timeSinceLevelStarted += Time.deltaTime;
		
		float viewCenter = CameraPlacement.Instance.getCameraYPos();
		float viewHeight = CameraPlacement.Instance.getViewHeightUnits();
		
		// Six rows of margin on each side; for example, camera y 20 and view height 10 give rows 9
		// to 31.
		int lowestRow = Mathf.FloorToInt(viewCenter - viewHeight*0.5f - 6f);
		int highestRow = Mathf.FloorToInt(viewCenter + viewHeight*0.5f + 6f);
		
		
		removeOutOfBoundsCreatures(lowestRow, highestRow);
		
		
		int searchRef = -1;
		bool keepGoing = true;
		// Each pass finds the next in-range map entry after the last one, so at most 100 entries
		// are handled in a single frame.
		for (int runLimit = 0; keepGoing == true && runLimit < 100; runLimit++)
		{
			searchRef = getNextElementWithinRange(searchRef, lowestRow, highestRow);
			if (searchRef == -1)
			{
				keepGoing = false;
			}
			else
			{
				int foundItem = findLiveItemMatchingMapIndex(searchRef);
				if (foundItem == -1)
				{
					
					foundItem = findFirstDisabledLiveItem();
					// When the pool is full the entry is skipped and tried again on a later frame,
					// as long as it stays in range.
					if (foundItem >= 0 && foundItem < POOL_SIZE)
					{
						CreaturesArray[foundItem].GetComponent<MovingObjectScript>().enableCreature(
							LevelSpecifics.getCreatureMapCreatureType(levelNumber, searchRef), 
							levelNumber, searchRef, 
							LevelSpecifics.getCreatureMapX(levelNumber, searchRef), 
							LevelSpecifics.getCreatureMapY(levelNumber, searchRef), 
							LevelSpecifics.getCreatureMapCycleTime(levelNumber, searchRef), 
							LevelSpecifics.getCreatureMapStartTime(levelNumber, searchRef), timeSinceLevelStarted);
						creatureLive[foundItem] = true;
					}
					
				}
			} //end of else
			
		} //end of for loop
		
		
		
		if (CreaturesArray != null && CreaturesArray.Length == creatureLive.Length)
		{
			for (int i = 0; i < CreaturesArray.Length; i++)
			{
				
				if (creatureLive[i] == true && CreaturesArray[i] != null)
				{	
					// All live objects share one timer, and each entry's cycle time and start time
					// were passed to it when it was enabled.
					CreaturesArray[i].GetComponent<MovingObjectScript>().receiveTimerCount(timeSinceLevelStarted);					
				}
				
			}
			
			
			
			
		}
	}  // end of LateUpdate
	
	
	
	/// <summary>
	/// Scans the map entries after pLastRef and returns the first existing one whose map y lies in
	/// the inclusive band, or -1; passing -1 starts at entry 0.
	/// </summary>
	private int getNextElementWithinRange(int pLastRef, int pLowMapYP, int pHighMapYp)
	{
		int foundElem = -1;
		
		for (int i = pLastRef + 1; i < LevelSpecifics.countTotalCreaturesInMap(levelNumber); i++)
		{
			if (LevelSpecifics.doesCreatureMapItemExist(levelNumber, i) == true)
			{
				int creatureYP = LevelSpecifics.getCreatureMapY(levelNumber, i);
				if (creatureYP >= pLowMapYP && creatureYP <= pHighMapYp)
				{
					foundElem = i;
					i = LevelSpecifics.countTotalCreaturesInMap(levelNumber);
				}
			}
		}
		
		return foundElem;
	}
	
	
}
