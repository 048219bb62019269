using UnityEngine;

/// <summary>
/// Rear hub nut sprite; follows whatever position it is given each frame and only sets its scale
/// once.
/// </summary>
public class HubNutRear : MonoBehaviour
{
    public static HubNutRear Instance;

    void Awake()
    {
        //before game starts - only 1 instance at most should exist
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // Extra copies destroy themselves so Instance stays the first one.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Transform trans = GetComponent<Transform>();

        float masterScale = BikeMaster.Instance.GetMasterScale();
        // Uses the master scale read at Start; later changes to it are not picked up.
        trans.localScale = new Vector3(masterScale, masterScale, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setPosition(float xp, float yp)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(xp, yp, trans.position.z);
    }

    //assume it is called once, right after bike procedure loads, before bike is spawned/shown
    public void AdjustPosition(float xOff, float yOff)
    {
        Transform trans = GetComponent<Transform>();
        trans.position = new Vector3(trans.position.x + xOff, trans.position.y + yOff, trans.position.z);
    }

    public void disableHubNut()
    {
        this.gameObject.SetActive(false);
    }
}
