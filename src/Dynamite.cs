using UnityEngine;

/// <summary>
/// Stretches and rotates the dynamite sprite between two rider anchors, centred on their midpoint.
/// </summary>
public class Dynamite : MonoBehaviour {
	public static Dynamite Instance;

	public Sprite[] DynamiteAnimFrames;

	Vector2 topAnchorOnDynamite;
	Vector2 btmAnchorOnDynamite;

	Vector2[] topAnchorOnRider;     // The array is the frame for animation on the player character
	Vector2[] btmAnchorOnRider;


	/// <summary>
	/// Only the first instance is kept; later copies destroy their own game object and skip all
	/// setup.
	/// </summary>
	void Awake() {
		if (Instance == null) {
			Instance = this;
		}
		else if (Instance != this) {
			Destroy(gameObject);
		}

		if (Instance == this) {
			topAnchorOnDynamite = new Vector2 (0.0f, 0.609375f);
			btmAnchorOnDynamite = new Vector2 (0.0f, -0.75f);

			topAnchorOnRider = new Vector2[4];
			btmAnchorOnRider = new Vector2[4];

			topAnchorOnRider[0] = new Vector2( -0.2890625f, 0.5859375f );
			btmAnchorOnRider[0] = new Vector2( -0.625f, -0.1328125f );
			topAnchorOnRider[1] = new Vector2( -0.078125f, 0.5859375f );
			btmAnchorOnRider[1] = new Vector2( -0.546875f, -0.0546875f );
			topAnchorOnRider[2] = new Vector2( -0.2578125f, 0.8203125f );
			btmAnchorOnRider[2] = new Vector2( -0.5703125f, 0.09375f );
			topAnchorOnRider[3] = new Vector2( 0.0078125f, 0.8203125f );
			btmAnchorOnRider[3] = new Vector2( -0.5625f, 0.2578125f );
		}
	}


	// Use this for initialization
	void Start() { }



    // Update is called every frame, if the MonoBehaviour is enabled.
    void Update() { }



    public void setDynamiteImage(int pDynamiteType) {
		
		// Indices outside the frame array leave the current sprite as it is.
		if ((pDynamiteType >= 0) && (pDynamiteType < DynamiteAnimFrames.Length)) {
			GetComponent<SpriteRenderer> ().sprite = DynamiteAnimFrames [pDynamiteType];
		}
	}


	/// <summary>
	/// Rider frames outside 0..3 are clamped to the nearest end; the three getters below do the
	/// same.
	/// </summary>
	public float getRiderAnchorTopXP(int pRiderFrame) {
		if (pRiderFrame < 0) {
			pRiderFrame = 0;
		}
		if (pRiderFrame > 3) {
			pRiderFrame = 3;
		}

		return topAnchorOnRider [pRiderFrame].x;
	}

	public float getRiderAnchorTopYP(int pRiderFrame) {
		if (pRiderFrame < 0) {
			pRiderFrame = 0;
		}
		if (pRiderFrame > 3) {
			pRiderFrame = 3;
		}

		return topAnchorOnRider [pRiderFrame].y;
	}

	public float getRiderAnchorBtmXP(int pRiderFrame) {
		if (pRiderFrame < 0) {
			pRiderFrame = 0;
		}
		if (pRiderFrame > 3) {
			pRiderFrame = 3;
		}

		return btmAnchorOnRider [pRiderFrame].x;
	}

	public float getRiderAnchorBtmYP(int pRiderFrame) {
		if (pRiderFrame < 0) {
			pRiderFrame = 0;
		}
		if (pRiderFrame > 3) {
			pRiderFrame = 3;
		}

		return btmAnchorOnRider [pRiderFrame].y;
	}



	/// <summary>
	/// Unlike the fuse, the dynamite pivots on its centre, so no anchor offset is added, and this
	/// always moves the transform even when inactive.
	/// </summary>
	public void setPosition(float xpTop, float ypTop, float xpBtm, float ypBtm) {
		Transform LocalTransform = GetComponent<Transform>();

		Vector2 normalizedDirection = new Vector2( xpBtm - xpTop, ypBtm - ypTop );      // Our coordinate system is Positive Y from BtmLeft corner of screen
		Vector2 midPoint = new Vector2 (xpBtm + (xpTop - xpBtm) * 0.5f, ypBtm + (ypTop - ypBtm) * 0.5f);

		// Normalize the direction first
		float magnitude = normalizedDirection.magnitude;
		normalizedDirection.Normalize();

		// How much we must rotate in the Z-axis (Ref: http://unity3d.com/support/documentation/ScriptReference/Quaternion.AngleAxis.html )
		float zAngleRadians = Mathf.Acos( Vector2.Dot( new Vector2(0.0f, 1.0f), normalizedDirection ) );
		float zAngle = (180.0f / Mathf.PI) * zAngleRadians;

		// Not sure there's a built in function for deriving angle using dot product plus quadrant knowledge...
		if (normalizedDirection.x < 0.0f) {
			// Acos only returns 0..180 degrees, so a negative x picks the other half-turn.
			zAngle = 360.0f - zAngle;
		}

		// Negating and adding 180 turns the clockwise angle from +Y into the Z rotation Unity
		// uses. Example: a direction pointing straight down gives 0.
		zAngle = -zAngle;
		zAngle += 180.0f;

		// The dynamite height between its anchors is 1.359375. Example: a rider segment of length
		// 2.71875 gives scale 2.
		float dynamiteImageHeight = topAnchorOnDynamite.y - btmAnchorOnDynamite.y;

		// Scale where Y is forced to be uniform plus keep ratio:
		float scale = magnitude / dynamiteImageHeight;
		LocalTransform.localScale = new Vector3(scale, scale, 1.0f);

		// Finish off by setting the position for the sprite the appropriate way
		LocalTransform.position = new Vector3(midPoint.x, midPoint.y, LocalTransform.position.z);		

        LocalTransform.rotation = Quaternion.Euler(0f, 0f, zAngle);
	}


	///////////////////////////////////////////////////

	public void AdjustPosition(float xOff, float yOff) {
		Transform LocalTransform = GetComponent<Transform>();

		LocalTransform.position = new Vector3(LocalTransform.position.x + xOff, LocalTransform.position.y + yOff, LocalTransform.position.z); 
	}


	/// <summary>
	/// No visibility flag is kept here, so each call deactivates the object again.
	/// </summary>
	public void disableDynamite() {
		gameObject.SetActive (false);
	}
}
