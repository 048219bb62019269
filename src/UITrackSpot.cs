using UnityEngine;

// WARNING: Game objects holding these scripts seem to persist across scenes, which may or may
//	not be bad when better understood

public class UITrackSpot : MonoBehaviour {

	public static UITrackSpot Instance;

	private bool isActiveLocalFlag;

	//========================================================
	void Awake() {
		if (Instance == null){
			Instance = this;
		}
		else if (Instance != this){
			Destroy (gameObject);
		}
		
		if (Instance == this){
		}
	}
	
	// Use this for initialization
	void Start () {

		// The marker starts hidden until the pad reports input.
		Instance.gameObject.SetActive(false);
		isActiveLocalFlag = false;
	
		return;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void enableAtPosition(float xp, float yp) {

		Instance.gameObject.SetActive(true);
		isActiveLocalFlag = true;

		Transform trans = GetComponent<Transform>();
		trans.position = new Vector3(xp, yp, trans.position.z);
		
		// Scale is reset to a fixed 0.25 each time the marker is placed.
		trans.localScale = new Vector3(0.25f, 0.25f, 1.0f);

		return;
	}

	public void disableTrackSpot() {
		Instance.gameObject.SetActive(false);
		isActiveLocalFlag = false;
	}

	public bool isVisible() {
		return isActiveLocalFlag;
	}
}
