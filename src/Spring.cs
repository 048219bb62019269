using UnityEngine;

/// <summary>
/// Suspension spring sprite stretched and rotated so that its drawn anchors land on two given world
/// points.
/// </summary>
public class Spring : MonoBehaviour
{
    public static Spring Instance;

    private Vector2 topAnchor;
    private Vector2 btmAnchor;

    public Sprite[] SpringAnimFrames;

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
            //must be same as image loaded
            topAnchor.x = 0;
            topAnchor.y = 6.25f / 16;
            btmAnchor.x = 0;
            btmAnchor.y = -5.75f / 16;
        }
    }

    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

	public void setSpringImage(int pSpringType)
    {
        if (pSpringType >= 0 && pSpringType < SpringAnimFrames.Length)
        {
            GetComponent<SpriteRenderer>().sprite = SpringAnimFrames[pSpringType];
        }
    }

    /// <summary>
    /// Puts the sprite at the midpoint and scales it uniformly by length over art length, e.g. 1.5
    /// / (12/16) = 2.
    /// </summary>
    public void setPosition(float xpTop, float ypTop, float xpBtm, float ypBtm)
    {
        Transform trans = GetComponent<Transform>();

        Vector2 dirVector = new Vector2(xpBtm-xpTop, ypBtm-ypTop); 
        Vector2 centerPos = new Vector2(xpBtm + (xpTop - xpBtm) * 0.5f, ypBtm + (ypTop - ypBtm) * 0.5f);

        // If the two points coincide, the length and scale become 0 and the sprite disappears.
        float orgSpringLen = dirVector.magnitude;
        dirVector.Normalize();

        // Acos only gives 0 to 180 degrees, so the x sign picks the side. Adding 180 turns the
        // sprite so its top faces the top point.
        float rotationRads = Mathf.Acos(Vector2.Dot(new Vector2(0, 1), dirVector));
        float rotationDegs = (360.0f / (2 * Mathf.PI)) * rotationRads; //<0,180>
        if (dirVector.x < 0)
        {
            rotationDegs = 360.0f - rotationDegs; //<180,360>
        }
        rotationDegs = -rotationDegs; //<-360,0>
        rotationDegs += 180; //<-180,180>

        float origSpringSize = topAnchor.y - btmAnchor.y;
        float yScale = orgSpringLen / origSpringSize;
        float xScale = yScale;

        trans.localScale = new Vector3(xScale, yScale, 1);

        trans.position = new Vector3(centerPos.x, centerPos.y, trans.position.z);
        trans.rotation = Quaternion.Euler(new Vector3(0, 0, rotationDegs));
        //YES, BOTH SCALE AND ROTATION HAVE BEEN CHECKED
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    public void disableSpring()
    {
        this.gameObject.SetActive(false);
    }
}
