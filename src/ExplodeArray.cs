/*
 * Singleton pool of explosion sprites that plays the bike's crash explosion. Awake keeps the first
 * instance, destroys later ones, and builds POOL_SIZE disabled Explode objects with a parallel
 * live-flag array. Each LateUpdate frees slots whose explosion has finished and, while a run is
 * active, adds explosions at a jittered interval. It also starts a run when BikeMaster reports the
 * bike should explode and no run has begun yet. A run emits an initial burst and then one
 * explosion per interval until its total is spent, each at a random point within the radius with
 * randomised scale, spin, drift and lifetime.
 */
using UnityEngine;

public class ExplodeArray : MonoBehaviour
{

  public static ExplodeArray Instance;

  public static int POOL_SIZE = 40;



    /// <summary>
    /// Slot i stays live from addAnother until LateUpdate sees its Explode report that it is no
    /// longer live.
    /// </summary>
    bool[] explosionLive;

    public GameObject[] Explosions;

    /// <summary>
    /// True while a run still has explosions left to add.
    /// </summary>
    private bool bikeExploding;

    private float explodeCentreXp;
    private float explodeCentreYp;
    private float explodeRadius;

    private int totalToAdd;
    private float timeTillNext;
    private float timeBetween;

    private float timeForEachInstanceToExistFor;

    private Vector2 upVec = new Vector3(0, 1, 0);
    private Vector2 calcVec = new Vector3(0, 0, 0);

    /// <summary>
    /// Blocks a second automatic start in LateUpdate once the crash explosion has begun.
    /// </summary>
    private bool explodeAlreadyOccurred;




    // Use this for initialization
    private void Awake()
    {
       if (Instance == null)
    {
        Instance = this;
    }
       else if (Instance != this)
    {
        Destroy(gameObject);
    }

       // Only the surviving instance builds the pool; a destroyed duplicate skips this.
       if (Instance == this)
       {
        GameObject sampleObj = Resources.Load("Prefabs/InGameObjects/ArrayObjects/SingleExplosion") as GameObject;

        Explosions = new GameObject[POOL_SIZE];
        explosionLive = new bool[POOL_SIZE];
        for (int i = 0; i < POOL_SIZE; i++)
        {
          explosionLive[i] = false;
          Explosions[i] = (GameObject)Instantiate(sampleObj);
          Explosions[i].GetComponent<Explode>().DisableItem();
        }


        bikeExploding = false;
        explodeCentreXp = 0f;
        explodeCentreYp = 0f;
        explodeRadius = 1f;
        totalToAdd = 0;
        timeTillNext = 1f;
        timeBetween = 1f;
        explodeAlreadyOccurred = false;
       }
    }


    public bool isActiveAndExploding()
    {
        return bikeExploding;
    }

    public int findFirstDisabledExplosion()
    {
        int ans = -1;
        for (int i = 0; i < explosionLive.Length; i++)
        {
            if ((explosionLive[i] == false) && (Explosions[i] != null))
            {
                ans = i;
                i = explosionLive.Length;
            }
        }
        return ans;
    }




    // Update is called once per frame
    void LateUpdate()
    {

      if ((Explosions != null) && (Explosions.Length == explosionLive.Length))
      {
        for (int i = 0; i < Explosions.Length; i++)
        {
          if ((explosionLive[i] == true) && (Explosions[i] != null))   // Rely on live check only before calling scripts, not after like in item spawner as we dont want the scripts to be keeping it .active==false after it disables itself.
                                                                       // whereas we want it to keep running to get offscreen
          {
            if (!Explosions[i].GetComponent<Explode>().isLiveOnScreen())
            {
              explosionLive[i] = false;
            }
          }
        }
      }




      if (bikeExploding)
      {
        float delta = Time.deltaTime;
        timeTillNext -= delta;

        // add more to loop
        if (timeTillNext < 0f)
        {
          // The interval is added rather than reset, so overshoot carries into the next wait, and
          // at most one explosion is added per frame. The jitter is -15% to +15% of timeBetween.
          // Example: with 0.05 it ranges from -0.0075 to 0.0075.
          timeTillNext += timeBetween;

          // performing some changes to the randomisation of when these additional instances appear

          float randomPerturb = UnityEngine.Random.Range(0f, timeBetween);
          randomPerturb *= 0.3f;
          randomPerturb -= (timeBetween * 0.15f);

          timeTillNext += randomPerturb;

          addAnother();
        }

      }

      if ((BikeMaster.Instance.shouldBikeBeExploding()) && (!bikeExploding) && (!explodeAlreadyOccurred))
      {
        // crash is happening right now and no other explode has happened since the last time the level restarted
        startExploding(BikeMaster.Instance.getCentreXP(), BikeMaster.Instance.getCentreYP(), BikeMaster.Instance.getExplodeRadius(), 100, 20, 0.05f, 1.0f);
        explodeAlreadyOccurred = true;
      }
    }

    /// <summary>
    /// Ignored while a run is active. The first timed addition waits pTimeBetween plus the same
    /// jitter that LateUpdate uses.
    /// </summary>
    public void startExploding(float pMapXP, float pMapYP, float pRadius, int pTotalToAdd, int pInitialBurst, float pTimeBetween, float pTimeforEach)
    {
        if (!bikeExploding)
        {
            bikeExploding = true;
            explodeCentreXp = pMapXP;
            explodeCentreYp = pMapYP;
            explodeRadius = pRadius;
            totalToAdd = pTotalToAdd;
            timeTillNext = pTimeBetween;
            timeBetween = pTimeBetween;


            float randomPerturb = UnityEngine.Random.Range(0f, timeBetween);
            randomPerturb *= 0.3f;
            randomPerturb -= (timeBetween * 0.15f);

            timeTillNext += randomPerturb;


            timeForEachInstanceToExistFor = pTimeforEach;

            for (int i = 0; i < pInitialBurst; i++)
            {
                addAnother();
            }
        }
    }

    private void addAnother()
    {
        // Only successful additions count toward totalToAdd, so when the pool is full the run
        // simply lasts longer.
        int refToAdd = findFirstDisabledExplosion();
        if ((refToAdd >= 0) && (refToAdd < POOL_SIZE) && (refToAdd < Explosions.Length) && (refToAdd < Explosions.Length) && (Explosions[refToAdd] != null))
        {
            float startScale = 1f + UnityEngine.Random.Range(-0.25f, 0.25f);
            float endScale = 0.5f + UnityEngine.Random.Range(-0.25f, 0.25f);
            float curRotation = UnityEngine.Random.Range(0, 360f);

            // Rotating the up vector by a random angle gives a random direction; scaling it by a
            // random length up to the radius gives the start offset.
            calcVec = Quaternion.Euler(0, 0, curRotation) * upVec;

            float radMod = UnityEngine.Random.Range(0f, explodeRadius);
            calcVec.x *= radMod;
            calcVec.y *= radMod;


            float startXp = explodeCentreXp + calcVec.x;
            float startYp = explodeCentreYp + calcVec.y;

            // Dividing by the radius turns the offset into the speed, so explosions that start
            // farther out move faster, up to 1 unit per second at the rim. Example: radius 2 and
            // offset (0, 1) give speed (0, 0.5).
            float normVecX = ((calcVec.x) / explodeRadius);
            float normVecY = ((calcVec.y) / explodeRadius);
            float endRotation = UnityEngine.Random.Range(0f, 360f);
            float extraRot = UnityEngine.Random.Range(-180f, 180f);

            float totalTime = timeForEachInstanceToExistFor;
            
            // Lifetime varies by up to 25% either way: 1 s becomes anywhere from 0.75 s to 1.25 s.
            float timeModif = UnityEngine.Random.Range(-totalTime * 0.25f, totalTime * 0.25f);
            totalTime += timeModif;

            // Passed as Explode's gravity rate. Because the value is negative or zero, the sprite
            // drifts upward at an increasing rate.
            float endGravityEffect = UnityEngine.Random.Range(-2f, 0f);
            // The second random value becomes the scale change per second, so each sprite grows by
            // 0.25 to 0.75 per second from its start scale of 0.75 to 1.25.
            Explosions[refToAdd].GetComponent<Explode>().receiveData(startScale, endScale, startXp, startYp, normVecX, normVecY, endRotation, extraRot, endGravityEffect, totalTime);

            explosionLive[refToAdd] = true;
            totalToAdd -= 1;
            // When the count reaches zero the run ends, and explodeAlreadyOccurred keeps
            // LateUpdate from starting another.
            if (totalToAdd <= 0)
            {
                bikeExploding = false;
            }

        }
    }




}
