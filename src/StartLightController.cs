/*
 * Creates four start-light objects once, gives each its index and reports whether every one of
 * them shows green. Awake builds and hides the lights and hands light 0 the green-on sound
 * control. Start runs after every Awake and sends each light its index.
 */
using UnityEngine;

public class StartLightController : MonoBehaviour
{

    public static int ARRAY_SIZE = 4;

    public static StartLightController Instance;

    public GameObject[] startLights;


    private bool greenLightsOn;

    void Awake()
    {
        // A later instance destroys itself and, through the check below, builds no lights.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        if (Instance == this)
        {
            GameObject startLightObj = Resources.Load("Prefabs/InGameObjects/ArrayObjects/SingleStartLight") as GameObject;
            startLights = new GameObject[ARRAY_SIZE];

            for (int l = 0; l < ARRAY_SIZE; l++)
            {
                startLights[l] = Instantiate(startLightObj);
                startLights[l].GetComponent<StartLightScript>().DisableItem();
            }

            startLights[0].GetComponent<StartLightScript>().giveGreenONSoundControlToLight();

            greenLightsOn = false;
        }

    }

    void Start()
    {
        if (startLights != null)
        {
            for (int l = 0; l < startLights.Length; l++)
            {
                if (startLights[l] != null)
                {
                    startLights[l].GetComponent<StartLightScript>().receiveData(l);
                }
            }
        }   
    }

    void LateUpdate()
    {
        if (startLights != null)
        {
            // Null lights are skipped, so they never hold the result at false.
            bool areAllLightsOn = true;
            for (int l = 0; l < startLights.Length; l++)
            {
                if (startLights[l] != null && 
                    startLights[l].GetComponent<StartLightScript>().isGreenLightOn() == false)
                {
                    areAllLightsOn = false;
                }
            }

            greenLightsOn = areAllLightsOn;
        }
    }

    /// <summary>
    /// Returns the value cached in the last LateUpdate, so a caller in Update sees the previous
    /// frame's state.
    /// </summary>
    public bool areGreenLightsOn()
    {
        return greenLightsOn;
    }
}
