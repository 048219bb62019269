using UnityEngine;

/// <summary>
/// Fuse spark sprite with a random frame, size and angle on each update, giving a flicker.
/// </summary>
public class SparksOnFuse : MonoBehaviour
{
    public static SparksOnFuse Instance;

    public Sprite[] SparksAnimFrames;
    private bool isDisabled;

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
            isDisabled = false;
        }
    }

    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

	public void setRandomSparkImage()
    {
        // Subtracting 0.1 keeps the index below Length, since float Random.Range can return its
        // maximum. An empty array throws here.
        int frmIndex = (int)Mathf.Floor(Random.Range(0.0f, (float)SparksAnimFrames.Length-0.1f));
        GetComponent<SpriteRenderer>().sprite = SparksAnimFrames[frmIndex];
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    /// <summary>
    /// Once deactivated, the object is never reactivated by this method.
    /// </summary>
    public void setEverything(float xp, float yp, float baseScale, bool shouldBeDisabled)
    {
        if (shouldBeDisabled)
        {
            //disable only once
            if (!isDisabled)
            {
                this.gameObject.SetActive(false);
                isDisabled = true;
            }
        }
        else
        {
            Transform trans = GetComponent<Transform>();

            setRandomSparkImage();

            // The random scale is spread ±50% around baseScale, e.g. base 2 gives 1 to 3.
            float relScale = baseScale * 0.5f; //so that half of that scaling likes straight up and half down...the new scale for x and y - randomly inbetween this interval
            float newScale = Random.Range(baseScale - relScale, baseScale + relScale);
            trans.localScale = new Vector3(newScale, newScale, 1);

            trans.position = new Vector3(xp, yp, trans.position.z);

            //set the rotation of the sparks
            float randRot = Random.Range(0.0f, 360.0f);
            trans.rotation = Quaternion.Euler(new Vector3(0, 0, randRot));
        }
    }
}
