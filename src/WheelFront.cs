/*
 * Wraps the front wheel's Rigidbody2D and CircleCollider2D as a single instance: callers read and
 * set its position, stop it, and store its position for the next frame. setWheelImageAndProperties
 * swaps the sprite, gives the collider a new physics material and rescales the wheel.
 * isTouchingGround checks contact with the platforms layer, takes the highest friction among the
 * contacting colliders' materials and caches a ground type from it. getGroundType returns that
 * cached value, and getMaxGroundFriction runs the check again before rescanning the contacts.
 */
using UnityEngine;

public class WheelFront : MonoBehaviour
{
    /// <summary>
    /// Size of the buffer passed to GetContacts; contacts beyond this count are not reported.
    /// </summary>
    public static int MAX_CONTACT_POINTS = 50;

    public static WheelFront Instance;

    private Rigidbody2D rb2d;
    private float RelativeScale;
    private Collider2D[] contactArray;

    public Sprite[] FrontWheelAnimFrames;

    private Vector2 prevFrameFinalPosition;
    /// <summary>
    /// Set only by isTouchingGround: 0 to 6 for the listed friction values, -1 otherwise. A call
    /// that finds no platform contact leaves the last value in place.
    /// </summary>
    private int wheelOnGroundType;

    void Awake()
    {
        //before game starts - only 1 instance at most should exist
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        //done once (for this instance)
        if (Instance == this)
        {
            // The stored previous position stays at the origin until
            // copyCurrentPositionToPrevFramePos is first called.
            prevFrameFinalPosition = new Vector2(0, 0);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>(); //assuming it has it

	    // Used until setWheelImageAndProperties supplies its own relative scale.
	    RelativeScale=0.7f; //7*16=112 pix=7 tiles, 16 is too big, so must be smaller, 0.7 is slightly smaller

        Transform trans = GetComponent<Transform>();
        float masterScale = BikeMaster.Instance.GetMasterScale();
        masterScale *= RelativeScale;
        trans.localScale = new Vector3(masterScale, masterScale, 1);

        // GetContacts writes into this array from index 0 and returns how many entries it filled.
        contactArray = new Collider2D[MAX_CONTACT_POINTS];
        for (int i = 0; i < MAX_CONTACT_POINTS; i++)
        {
            contactArray[i] = new Collider2D();
        }

        wheelOnGroundType = 0;
    }

    //public api
    public void copyCurrentPositionToPrevFramePos()
    {
        // The caller decides when a frame ends; the values come from the transform at the time of
        // the call.
        prevFrameFinalPosition.x = getXp();
        prevFrameFinalPosition.y = getYp();
    }

    public float getPrevFrameXp()
    {
        return prevFrameFinalPosition.x;
    }

    public float getPrevFrameYp()
    {
        return prevFrameFinalPosition.y;
    }

    //collider radius not affected
    public void setWheelImageAndProperties(int pWheelType, float pRelativeScale, float pFriction, float pBounciness)
    {
        // An out-of-range wheel type changes nothing: not the sprite, the material or the scale.
        if (pWheelType >= 0 && pWheelType < FrontWheelAnimFrames.Length)
        {
            GetComponent<SpriteRenderer>().sprite = FrontWheelAnimFrames[pWheelType];

            // Each call creates a new material, so the collider no longer shares whatever material
            // it had before.
            PhysicsMaterial2D wheelMat2D = new PhysicsMaterial2D();
            wheelMat2D.bounciness = pBounciness;
            wheelMat2D.friction = pFriction;
            this.GetComponent<CircleCollider2D>().sharedMaterial = wheelMat2D;

            RelativeScale = pRelativeScale; //relative size of wheel
            Transform trans = GetComponent<Transform>();
            float masterScale = BikeMaster.Instance.GetMasterScale();
            masterScale *= RelativeScale;
            trans.localScale = new Vector3(masterScale, masterScale, 1); //actual size if wheel for this level/benchmark
        }
    }

    public void stopMoving()
    {
        // Zeroes both linear and angular velocity; the body type stays as it was.
        rb2d.velocity = Vector2.zero;
        rb2d.angularVelocity = 0;
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    public float getXp()
    {
        return GetComponent<Transform>().position.x;
    }

    public float getYp()
    {
        return GetComponent<Transform>().position.y;
    }

    public float getLowPointYp()
    {
        // The lowest point is the center y minus the collider radius times master scale times
        // relative scale. For example, radius 0.5, master 2 and relative 0.7 give 0.7, so a center
        // at y 3 yields 2.3.
        float centerYp = GetComponent<Transform>().position.y;

        Collider2D c2d = GetComponent<CircleCollider2D>();
        float centerToYp = ((CircleCollider2D)c2d).radius;
        float cirlceScale = BikeMaster.Instance.GetMasterScale() * RelativeScale;
        centerToYp *= cirlceScale;

        return centerYp - centerToYp;
    }

    public float getZp()
    {
        return GetComponent<Transform>().position.z;
    }

    public void SetAbsPosition(float xp, float yp, float zp)
    {
        GetComponent<Transform>().position = new Vector3(xp, yp, zp);
    }

    public bool isTouchingGround()
    {
        Collider2D c2d = GetComponent<CircleCollider2D>();

        float maxFriction=0.0f;
        // The mask bit is the layer index of platforms. Without contact on that layer the method
        // returns false and leaves the ground type unchanged.
        if( ((CircleCollider2D)c2d).IsTouchingLayers( 1 << LayerMask.NameToLayer("platforms") ) )
        {
            // GetContacts lists contacting colliders from every layer, so a material on a
            // non-platform collider also counts once a platform is touched.
            int c = ((CircleCollider2D)c2d).GetContacts(contactArray);

            bool anyTouchingPointsFound = false;
            if (c > 0)
            {
                for (int j = 0; j < c; j++)
                {
                    // Only colliders with a shared material count. If none have one, the result
                    // stays false and friction stays 0, which maps to type -1.
                    if (j < contactArray.Length && contactArray[j] != null && contactArray[j].sharedMaterial != null)
                    {
                        anyTouchingPointsFound = true;
                        if (maxFriction < contactArray[j].sharedMaterial.friction)
                        {
                            maxFriction = contactArray[j].sharedMaterial.friction;
                        }
                       
                    }
                }
            }

            //big damn if-else because the actual friction of sharedmaterial has nothing to do with the assigned friction 65f, 0.8f etc
            //and so touching the ground or not can't be determined precisely unless the "assigned" friction is known!
            if (maxFriction == 0.65f)
            {
                // Matches the highest friction exactly. Touching a 0.65 and a 0.8 surface gives
                // 0.8 and type 1, while an unlisted value such as 0.4 gives -1.
                wheelOnGroundType = 0;
            }
            else if (maxFriction == 0.8f)
            {
                wheelOnGroundType = 1;
            }
            else if (maxFriction == 0.5f)
            {
                wheelOnGroundType = 2;
            }
            else if (maxFriction == 0.3f)
            {
                wheelOnGroundType = 3;
            }
            else if (maxFriction == 0.1f)
            {
                wheelOnGroundType = 4;
            }
            else if (maxFriction == 0.05f)
            {
                wheelOnGroundType = 5;
            }
            else if (maxFriction == 0.025f)
            {
                wheelOnGroundType = 6;
            }
            else
            {
                wheelOnGroundType = -1;
            }

            return anyTouchingPointsFound;
        }
        else
        {
            return false;
        }


    }

    public int getGroundType()
    {
        return wheelOnGroundType;
    }

    public float getMaxGroundFriction()
    {
        Collider2D c2d = GetComponent<CircleCollider2D>();

        float maxFriction = 0.0f;

        // Calling isTouchingGround here also refreshes the cached ground type.
        if (isTouchingGround())
        {
            int c = ((CircleCollider2D)c2d).GetContacts(contactArray);

            if (c > 0)
            {
                for (int j = 0; j < c; j++)
                {
                    if( j < contactArray.Length && contactArray[j] != null && contactArray[j].sharedMaterial != null
                        && maxFriction < contactArray[j].sharedMaterial.friction )
                    {
                       maxFriction = contactArray[j].sharedMaterial.friction;
                    }
                }
            }
        }

        return maxFriction;
    }

    public void disableWheel()
    {
        this.gameObject.SetActive(false);
    }

    public void xVelocityStop()
    {
        // Keeps the vertical velocity, so a fall continues.
        rb2d.velocity = new Vector2(0, rb2d.velocity.y);
    }

    public void switchToKinematic()
    {
        // Kinematic bodies are no longer moved by gravity or collisions.
        rb2d.bodyType = RigidbodyType2D.Kinematic;
    }
}
