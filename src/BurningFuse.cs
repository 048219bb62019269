using UnityEngine;

public class BurningFuse : MonoBehaviour {
	public static BurningFuse Instance;

	public Sprite[] FuseAnimFrames;

	Vector2 topAnchorOnFuse;
	Vector2 btmAnchorOnFuse;

	Vector2[] topAnchorOnRider;     // The array is the frame for animation on the player character
	Vector2[] btmAnchorOnRider;

	Vector2[] sparksAnchors;        // The array is for places that sparks may erupt from, one per fuse frame
	Vector2	  sparksPosition;       // This is where a spark has erupted from for the current tick

	/// <summary>
	/// Tracks SetActive so that deactivation happens at most once until something else activates
	/// the object again.
	/// </summary>
	bool  enabledAndVisible;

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
			enabledAndVisible = true;       // It's default prefab setting when we load this scene
		
			topAnchorOnFuse = new Vector2(0.3359375f, 0.4375f);
			btmAnchorOnFuse = new Vector2(0.3359375f, -0.515625f);

			topAnchorOnRider = new Vector2[4];
			btmAnchorOnRider = new Vector2[4];

			topAnchorOnRider[0] = new Vector2(-0.359375f, 0.421875f);
			btmAnchorOnRider[0] = new Vector2(-0.625f, -0.1328125f);
			topAnchorOnRider[1] = new Vector2(-0.171875f, 0.4375f);
			btmAnchorOnRider[1] = new Vector2(-0.546875f, -0.0546875f);
			topAnchorOnRider[2] = new Vector2(-0.3125f, 0.65625f);
			btmAnchorOnRider[2] = new Vector2(-0.5703125f, 0.09375f);
			topAnchorOnRider[3] = new Vector2(-0.109375f, 0.6953125f);
			btmAnchorOnRider[3] = new Vector2(-0.5625f, 0.2578125f);

			Vector2 diff = new Vector2();
			// Each rider pair is shifted by its own top-minus-btm offset, so the segment keeps its
			// length and angle but moves one segment-length further out past the top anchor.
			for (int i = 0; i < 4; ++i) {
				diff.x = topAnchorOnRider[i].x - btmAnchorOnRider[i].x;
				diff.y = topAnchorOnRider[i].y - btmAnchorOnRider[i].y;
				topAnchorOnRider[i].x += diff.x;
				topAnchorOnRider[i].y += diff.y;
				btmAnchorOnRider[i].x += diff.x;
				btmAnchorOnRider[i].y += diff.y;
			}

			sparksPosition = new Vector2(0.0f, 0.0f);
			// One spark anchor for each fuse frame, in the fuse sprite's local units before
			// scaling.
			sparksAnchors = new Vector2[32];

			sparksAnchors[0] = new Vector2(-0.34375f, 0.5625f);
			sparksAnchors[1] = new Vector2(-0.34375f, 0.328125f);
			sparksAnchors[2] = new Vector2(-0.34375f, 0.125f);
			sparksAnchors[3] = new Vector2(-0.34375f, -0.09375f);
			sparksAnchors[4] = new Vector2(-0.34375f, -0.3125f);
			sparksAnchors[5] = new Vector2(-0.34375f, -0.546875f);
			sparksAnchors[6] = new Vector2(-0.3125f, -0.75f);
			sparksAnchors[7] = new Vector2(-0.1953125f, -0.90625f);
			sparksAnchors[8] = new Vector2(-0.0625f, -0.828125f);
			sparksAnchors[9] = new Vector2(0.0f, -0.640625f);
			sparksAnchors[10] = new Vector2(0.0f, -0.421875f);
			sparksAnchors[11] = new Vector2(0.0f, -0.1953125f);
			sparksAnchors[12] = new Vector2(0.0f, 0.015625f);
			sparksAnchors[13] = new Vector2(0.0f, 0.2421875f);
			sparksAnchors[14] = new Vector2(0.0f, 0.46875f);
			sparksAnchors[15] = new Vector2(0.0078125f, 0.6796875f);
			sparksAnchors[16] = new Vector2(0.0859375f, 0.8671875f);
			sparksAnchors[17] = new Vector2(0.2578125f, 0.859375f);
			sparksAnchors[18] = new Vector2(0.3359375f, 0.671875f);
			sparksAnchors[19] = new Vector2(0.34375f, 0.46875f);
			sparksAnchors[20] = new Vector2(0.34375f, 0.25f);
			sparksAnchors[21] = new Vector2(0.34375f, 0.0234375f);
			sparksAnchors[22] = new Vector2(0.34375f, -0.1875f);
			sparksAnchors[23] = new Vector2(0.34375f, -0.3515625f);
			sparksAnchors[24] = new Vector2(0.34375f, -0.4296875f);
			sparksAnchors[25] = new Vector2(0.34375f, -0.453125f);
			sparksAnchors[26] = new Vector2(0.34375f, -0.4765625f);
			sparksAnchors[27] = new Vector2(0.34375f, -0.5f);
			sparksAnchors[28] = new Vector2(0.34375f, -0.5234375f);
			sparksAnchors[29] = new Vector2(0.34375f, -0.546875f);
			sparksAnchors[30] = new Vector2(0.34375f, -0.5703125f);
			sparksAnchors[31] = new Vector2(0.34375f, -0.59375f);
		}
	}


	// Use this for initialization
	void Start() {

    }
    // Update is called every frame, if the MonoBehaviour is enabled.
    void Update() { }

    public void setFuseImage(int pFuseType) {
		
		// Indices outside the frame array leave the current sprite as it is.
		if ((pFuseType >= 0) && (pFuseType < FuseAnimFrames.Length)) {
			GetComponent<SpriteRenderer> ().sprite = FuseAnimFrames [pFuseType];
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

	public void setPosition(float xpTop, float ypTop, float xpBtm, float ypBtm, int fuseImage, bool shouldBeDisabled) {
		// Hiding returns before any spark position is computed, so the last spark position stays
		// as it was.
		if (shouldBeDisabled) {		// If we want to hide the fuse (rider is inactive)
			if (enabledAndVisible) { 
				gameObject.SetActive (false);
				enabledAndVisible = false;
			}
			return;
		}

		// The unclamped frame index is kept so the spark lookup can run to the end of
		// sparksAnchors even when it is past the last sprite.
		int pFuseImageUsed = fuseImage;
		bool shouldBeDisabledThisTime = false;

		if (fuseImage < 0) {
			fuseImage = 0;
		}
		if (fuseImage >= FuseAnimFrames.Length) {
			fuseImage = FuseAnimFrames.Length - 1;
			// A frame index past the last sprite means the fuse has burnt out, so the last sprite
			// is shown and the fuse hides itself below.
			shouldBeDisabledThisTime = true;		// Start to make it hidden this time if we are coming in to this too late
		}

		setFuseImage (fuseImage);

		// Both ends are clamped here, so a negative fuseImage uses the first spark anchor.
		if (pFuseImageUsed >= sparksAnchors.Length) {
			pFuseImageUsed = sparksAnchors.Length - 1;
		}
		if (pFuseImageUsed < 0) {
			pFuseImageUsed = 0;
		}


		Transform LocalTransform = GetComponent<Transform> ();

		// Due to my "fuse sprites" having the part that is burning pointing down, the "top" for me is actually "btm", and "btm" is actually "top"..???
		Vector2 normalizedDirection = new Vector2 (xpBtm - xpTop, ypBtm - ypTop);

		// The midpoint lies halfway between the two rider anchors. Example: top (0, 1) and btm (0,
		// 0) give (0, 0.5).
		Vector2 midPoint = new Vector2 (xpBtm + (xpTop - xpBtm) * 0.5f, ypBtm + (ypTop - ypBtm) * 0.5f);

		// Normalize the direction first
		float magnitude = normalizedDirection.magnitude;


		// Zero-length anchors leave a zero vector after Normalize, which gives an angle of 90 and
		// a scale of 0.
		normalizedDirection.Normalize();

		// How much we must rotate in the Z-axis (Ref: http://unity3d.com/support/documentation/ScriptReference/Quaternion.AngleAxis.html )
		float zAngleRadians = Mathf.Acos (Vector2.Dot (new Vector2 (0.0f, 1.0f), normalizedDirection));
		float zAngle = (180.0f / Mathf.PI) * zAngleRadians;
		// Not sure there's a built in function for deriving angle using dot product plus quadrant knowledge...
		if (normalizedDirection.x < 0.0f) {
			// Acos only returns 0..180 degrees, so a negative x picks the other half-turn.
			// Example: direction (-1, 0) gives 90, which becomes 270.
			zAngle = 360.0f - zAngle;
		}

		// Negating and adding 180 turns the clockwise angle from +Y into the Z rotation Unity
		// uses. Example: a direction pointing straight down (0, -1) gives 180, then -180 + 180 =
		// 0, so the sprite stays unrotated.
		zAngle = -zAngle;
		zAngle += 180.0f;
			
		// Scale only on Y axis (we take the Btm as the pivot consistently from "Btm" to "Top" anchor because of usage of sprites where the "burning part" is pointing down). 
		// Also assumes that the top and btm anchors are consistent in a particular sprite, both enforced manually by us in asset design.
		float fuseImageHeight = topAnchorOnFuse.y - btmAnchorOnFuse.y;
		// Both axes use the ratio of the rider segment length to the fuse height of 0.953125
		// between its anchors. Example: a rider segment of length 0.953125 gives scale 1.
		float scaleAmt = magnitude / fuseImageHeight;
		float scaleX = scaleAmt;
		float scaleY = scaleAmt;

		// We are hard coding to our sprite. We want it to specifically rotate about the bottom anchor. So we calculate the rotated position, that after centering the pivot point... 
		Vector2 preRotationBtmPoint = new Vector2 (-(btmAnchorOnFuse.x * scaleX), 0.0f);

		// ... and then rotated:
		preRotationBtmPoint = Quaternion.Euler (0f, 0f, zAngle) * preRotationBtmPoint;

        // At the same time we want to find the current spark position in case we wish to erupt a spark...
        sparksPosition.x = sparksAnchors[pFuseImageUsed].x * scaleX;
        sparksPosition.y = sparksAnchors[pFuseImageUsed].y * scaleAmt;
        sparksPosition = Quaternion.Euler(0f, 0f, zAngle) * sparksPosition;     // and rotate it to the correct new angle as we have produced for the fuse

        // Then apply pivot center and placement of where it is supposed to be for our btm "pivot"
        sparksPosition.x += midPoint.x + preRotationBtmPoint.x;
        sparksPosition.y += midPoint.y + preRotationBtmPoint.y;


        // The transform only moves while visible; on a burnt-out tick the object is deactivated
        // instead.
        if (enabledAndVisible && !shouldBeDisabledThisTime) {   // Don't do any changes, and especially don't retell us positions if we're hidden!
            LocalTransform.localScale = new Vector3(scaleX, scaleY, 1.0f);

            LocalTransform.position = new Vector3(midPoint.x + preRotationBtmPoint.x, midPoint.y + preRotationBtmPoint.y, LocalTransform.position.z);

            LocalTransform.rotation = Quaternion.Euler(0f, 0f, zAngle);
        } else if (shouldBeDisabledThisTime && enabledAndVisible) {     // But if we're hidden, we DO want to tell us to disable ourselves this tick as we don't have a position
			gameObject.SetActive(false);
			enabledAndVisible = false;
		}
	}



/////////////////////////////////////////////////////


	public float getSparksPositionX() {
		return sparksPosition.x;
	}

	public float getSparksPositionY() {
		return sparksPosition.y;
	}


	///////////////////////////////////////////////////

	public void AdjustPosition(float xOff, float yOff) {
		Transform LocalTransform = GetComponent<Transform>();

		LocalTransform.position = new Vector3(LocalTransform.position.x + xOff, LocalTransform.position.y + yOff, LocalTransform.position.z); 
	}

	public void ensureDisabled() {
		if (enabledAndVisible) {
			enabledAndVisible = false;
			gameObject.SetActive(false);
		}
	}
}
