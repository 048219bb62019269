using UnityEngine;


/// <summary>
/// Singleton rear wheel. It sizes itself from the bike's master scale, takes its tyre sprite and
/// grip from setWheelImageAndProperties, and classifies the ground it touches by friction.
/// </summary>
public class WheelRear : MonoBehaviour {

	/// <summary>
	/// Capacity of the contact buffer. GetContacts fills at most this many entries, and any
	/// contacts beyond it are not reported.
	/// </summary>
	public static int MAX_CONTACT_POINTS = 50;

	public static WheelRear Instance;	// Want a Singleton

	private Rigidbody2D rb2d;
	private float RelativeScale;		// eg 0.7 for Small, 1.0 etc

	private Collider2D[] contactArray; // These are only sent with CollisionEnter2D and Stay msgs. Not Exit !!!

	public Sprite[] RearWheelAnimFrames;		// Chosen in the editor. Only 8, to support there could easily be more

	private Vector2 prevFrameFinalPosition;		// Based on the ground, and whether the bike is standing straight or tilting etc, or the wheel is lower than the bike etc.
												// As I move position of wheel to other side of bike, need to record what the position was in last Update.
												// Otherwise, will just keep going sideways. 
												// Reset the bike, wheel goes back to Rear position. Stored where previous position was in BikeScript Awake()

	private int wheelOnGroundType;


	/// <summary>
	/// The first instance becomes Instance and any later one destroys itself. Only the surviving
	/// instance resets the stored previous-frame position.
	/// </summary>
	private void Awake() {
		if (Instance == null) {
			Instance = this;
		}
		else if (Instance != this) {
			Destroy (gameObject);
		}
		if (Instance == this) {
			prevFrameFinalPosition = new Vector2 (0f, 0f);
		}
	}


	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D> ();
		// Starting tyre scale until setWheelImageAndProperties replaces it. For example, a master
		// scale of 2 gives a local scale of 1.4.
		RelativeScale = 0.7f;
		Transform trans = GetComponent<Transform> ();
		float sc = BikeMaster.Instance.GetMasterScale ();
		sc *= RelativeScale;
		trans.localScale = new Vector3 (sc, sc, 1f);

		// The buffer is allocated once and reused by isTouchingGround and getMaxGroundFriction, so
		// neither allocates per call.
		contactArray = new Collider2D[MAX_CONTACT_POINTS];
		for (int i = 0; i < MAX_CONTACT_POINTS; i++) {
			contactArray [i] = new Collider2D ();
		}
		wheelOnGroundType = 0;		// Normal ground
	}


	/// <summary>
	/// Snapshot the current world position so getPrevFrameXp and getPrevFrameYp can report it after
	/// the wheel is moved.
	/// </summary>
	public void copyCurrentPositionToPrevFramePos() {
		prevFrameFinalPosition.x = getXp ();
		prevFrameFinalPosition.y = getYp ();
	}

	public float getPrevFrameXp() {
		return prevFrameFinalPosition.x;
	}

	public float getPrevFrameYp() {
		return prevFrameFinalPosition.y;
	}


	// Called when Bike is first created at Level Start, and when Front/Back Wheel changerover
	// Fixed render order above Bike
	public void setWheelImageAndProperties(int pWheelType, float pRelativeScale, float pFriction, float pBounciness) {

		// An out-of-range wheel type leaves the sprite, the material and the scale all unchanged.
		if (pWheelType >= 0 && pWheelType < RearWheelAnimFrames.Length) {
			GetComponent<SpriteRenderer> ().sprite = RearWheelAnimFrames [pWheelType];

			// A fresh material is built on every call. Assigning it as sharedMaterial affects only
			// this collider's contacts.
			PhysicsMaterial2D matlObj = new PhysicsMaterial2D ();
			matlObj.bounciness = pBounciness;
			matlObj.friction = pFriction;
			GetComponent<CircleCollider2D> ().sharedMaterial = matlObj;

			// The new relative scale is stored so getLowPointYp stays consistent with the rescaled
			// transform.
			RelativeScale = pRelativeScale;
			Transform trans = GetComponent<Transform> ();
			float sc = BikeMaster.Instance.GetMasterScale ();
			sc *= RelativeScale;
			trans.localScale = new Vector3(sc, sc, 1f);
		}
	}


	// To avoid wheel still moving off when on ground, and instead stay and react to any ground movement
	public void stopMoving() {
		rb2d.velocity = new Vector2 (0f, 0f);
		rb2d.angularVelocity = 0f;
	}


	// To reposition front wheel after bike crash, so that it is not stuck in the ground
	public void AdjustPosition(float xOff, float yOff) {
		Transform myTrans = GetComponent<Transform>();
		myTrans.position = new Vector3 (myTrans.position.x + xOff, myTrans.position.y + yOff, myTrans.position.z);
	}


	public float getXp() {
		Transform myTrans = GetComponent<Transform> ();
		return myTrans.position.x;
	}

	public float getYp() {
		Transform myTrans = GetComponent<Transform> ();
		return myTrans.position.y;
	}

	/// <summary>
	/// World Y of the bottom of the tyre. The collider radius is local, so it is scaled by master
	/// scale times RelativeScale. For example, radius 0.5 at scale 1.4 gives centre minus 0.7.
	/// </summary>
	public float getLowPointYp() {
		Transform myTrans = GetComponent<Transform> ();
		float yp = myTrans.position.y;
		CircleCollider2D circColl = GetComponent<CircleCollider2D> ();
		float rad = circColl.radius;

		// Only the X scale factor is used. This relies on the transform staying uniformly scaled,
		// as set in Start and setWheelImageAndProperties.
		float sc = BikeMaster.Instance.GetMasterScale () * RelativeScale;
		rad *= sc;

		return yp - rad;
	}

	public float getZp() {
		Transform myTrans = GetComponent<Transform> ();
		return myTrans.position.z;
	}

	public void SetAbsPosition(float xp, float yp, float zp) {
		Transform myTrans = GetComponent<Transform> ();
		myTrans.position = new Vector3 (xp, yp, zp);
	}

	// Part of process to stop bike vibrating at end of game when it hits the ground normally
	public bool isTouchingGround() {

		CircleCollider2D mycoll = GetComponent<CircleCollider2D> ();

		float friction = 0f;

		// Only contacts on the "platforms" layer count. With no such contact, the method returns
		// false and leaves wheelOnGroundType unchanged.
		if (mycoll.IsTouchingLayers (1 << LayerMask.NameToLayer("platforms"))) {

			// See whether material is something with higher friction
			int numContactPoints = mycoll.GetContacts (contactArray);

			// True only when at least one contact has a material. A touch against material-less
			// colliders still returns false, but the ground type then falls to -1 because friction
			// stays 0.
			bool atLeastOne = false;
			if (numContactPoints > 0) {
				for (int i = 0; i < numContactPoints; i++) {
					if (i < contactArray.Length && contactArray [i] != null && contactArray [i].sharedMaterial != null) {
						atLeastOne = true;
						if (friction < contactArray [i].sharedMaterial.friction) {
							friction = contactArray [i].sharedMaterial.friction; 
						}
					}
				}
			}

			// The friction values are set to be unique for each ground type in Level tiles and Bomb,
			// so the ground type can be told apart by the highest friction touched.
			if (friction == 0.65f) {
				// Default terrain
				wheelOnGroundType = 0;
			} else if (friction == 0.8f) {
				// Rough ground
				wheelOnGroundType = 1;
			} else if (friction == 0.5f) {
				// Bomb
				wheelOnGroundType = 2;
			} else if (friction == 0.3f) {
				// Semi-Slippery Ground
				wheelOnGroundType = 3;
			} else if (friction == 0.1f) {
				// Slippery Ground
				wheelOnGroundType = 4;
			} else if (friction == 0.05f) {
				// Mushroom
				wheelOnGroundType = 5;
			} else if (friction == 0.025f) {
				// Mud
				wheelOnGroundType = 6;
			} else {
				// Something other than the terrain, such as an Enemy - should almost always be terrain though.
				wheelOnGroundType = -1;
			}
			return atLeastOne;
		}
		return false;
	}


	public int getGroundType() {
		return wheelOnGroundType;
	}



	// To avoid wheel vibrating after landing on ground, and falling over to other side
	public float getMaxGroundFriction() {
		float friction = 0f;

		// This call also refreshes wheelOnGroundType as a side effect before the buffer is
		// refilled below.
		if (isTouchingGround ()) {

			// See whether material is something with higher friction
			int numContactPoints = GetComponent<CircleCollider2D>().GetContacts (contactArray);
			if (numContactPoints > 0) {
				for (int i = 0; i < numContactPoints; i++) {
					if (i < contactArray.Length && contactArray [i] != null && contactArray [i].sharedMaterial != null) {
						if (friction < contactArray [i].sharedMaterial.friction) {
							friction = contactArray [i].sharedMaterial.friction; 
						}
					}
				}
			}
		}
		return friction;
	}


	// To freeze it when the player gets to the end of the level - want it to stop moving
	public void disableWheel() {
		// Deactivating the GameObject also stops its collider and Rigidbody2D from taking part in
		// physics.
		gameObject.SetActive(false);
	}


	// Control the angle at which the bike ends up stopped on the ground
	public void xVelocityStop() {
		// Only horizontal motion is cancelled, so the wheel can still settle vertically under
		// gravity.
		rb2d.velocity = new Vector2 (0f, rb2d.velocity.y);
	}


	// Solves a few things
	// End of level
	// Level part-guessed by player
	// Bike flies off course at end of level and stops short, very vibratory
	public void switchToKinematic() {
		// A kinematic body ignores gravity and collisions until its body type is changed back.
		rb2d.bodyType = RigidbodyType2D.Kinematic;
	}
}
