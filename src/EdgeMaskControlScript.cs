/*
 * Acts as a singleton that creates two edge mask sprites from one prefab, both disabled. On the
 * first Start or Update it asks CameraPlacement whether masks are needed. If they are, the left
 * mask spans from the actual to the visible left edge and the right mask from the visible to the
 * actual right edge.
 */
using UnityEngine;

public class EdgeMaskControlScript : MonoBehaviour
{
	//GameObject
	public static EdgeMaskControlScript Instance = null;

	public	GameObject leftEdgeMask = null;
	public	GameObject rightEdgeMask = null;
	bool		testForMasksDone;
	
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
			GameObject edgeMasksPrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/EdgeMask") as GameObject;

			leftEdgeMask = Instantiate(edgeMasksPrefab);
			leftEdgeMask.GetComponent<EdgeMaskScript>().DisableItem();
			rightEdgeMask = Instantiate(edgeMasksPrefab);
			rightEdgeMask.GetComponent<EdgeMaskScript>().DisableItem();

			// The flag is set before the check runs, so the test happens at most once; if
			// CameraPlacement is absent at that moment, the masks stay disabled.
			testForMasksDone = false;
		}
	}

	void ensureMaskTestDone() {
		if (!testForMasksDone) {
			testForMasksDone = true;

			//GameObject
			if (CameraPlacement.Instance != null) 
			{
				if (CameraPlacement.Instance.areEdgeMasksRequired()) {
					//GameObject
					leftEdgeMask.GetComponent<EdgeMaskScript>().ActivateItem (CameraPlacement.Instance.getView_ActualLeftEdge(), 
						CameraPlacement.Instance.getViewVisibleLeftEdge());
					//GameObject
					rightEdgeMask.GetComponent<EdgeMaskScript>().ActivateItem (CameraPlacement.Instance.getViewVisibleRightEdge(),
						CameraPlacement.Instance.getView_ActualRightEdge());
				}
			}
		}
	}


	void Start()
    {
		ensureMaskTestDone ();
	}

    // Update is called once per frame
    void Update()
    {
		// Repeats the guarded call, which returns at once after its first run.
		ensureMaskTestDone ();
	}
}
