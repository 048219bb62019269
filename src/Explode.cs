/*
 * Animates one pooled explosion sprite for a fixed lifetime. receiveData sets the starting scale,
 * position, velocity, spin and gravity rate, then shows and draws the object. Update grows the
 * scale and spin at constant rates, accumulates gravity into a vertical drift, moves the sprite,
 * and disables it once its lifetime runs out. setTransform derives both alpha and the animation
 * frame from elapsed time over lifetime, fading from 1 to 0 and stepping evenly through
 * explodeFrames.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{


  
  //PRIVATE VARS

  private Vector2 curPos = new Vector2(0f, 0f);




  private float curScale;
  private float scaleChangePerSec;
  private float xSpeed;
  private float ySpeed;
  private float currentGravityEffect;
  private float gravityPerSec;
  private float curRotation;
  private float rotationDegreesPerSec;
  private float startTime;
  private float timeElapsed;
  private float timeToExistFor;
  private float curAlpha;

  /// <summary>
  /// True from receiveData until the lifetime ends; ExplodeArray polls it through isLiveOnScreen to
  /// free its slot.
  /// </summary>
  private bool instanceActive;


  /// <summary>
  /// Needs at least one frame, since receiveData shows frame 0.
  /// </summary>
  public Sprite[] explodeFrames;
    private int curImage;



    public void DisableItem()
    {
        gameObject.SetActive(false);
        instanceActive = false;
    }

  public bool isLiveOnScreen()
  {
    return instanceActive;
  }

  public void receiveData(float pStartScale, float pScaleChangePerSec, float pXP, float pYP, float pXDistPerSec, float pYDistPerSec, float pRotation, float pRotationChangePerSec, float pGravityPerSec, float pTimeToExistFor)
  {
    curScale = pStartScale;
    scaleChangePerSec = pScaleChangePerSec;
    curPos.x = pXP;

    curPos.y = pYP;

    xSpeed = pXDistPerSec;
    ySpeed = pYDistPerSec;


    currentGravityEffect = 0f;
    gravityPerSec = pGravityPerSec;
    curRotation = pRotation;
    rotationDegreesPerSec = pRotationChangePerSec;
    startTime = Time.time;
    timeElapsed = 0f;
    timeToExistFor = pTimeToExistFor;

    instanceActive = true;


        curImage = 0;
        GetComponent<SpriteRenderer>().sprite = explodeFrames[curImage];

        curAlpha = 1f;
        gameObject.SetActive(true);
        setTransform();
  }

  private void setTransform()
  {
    Transform myTrans = GetComponent<Transform>();

    myTrans.position = new Vector3(curPos.x, curPos.y, myTrans.position.z);

    myTrans.localRotation = Quaternion.Euler(0, 0, curRotation);

    myTrans.localScale = new Vector3(curScale, curScale, myTrans.localScale.z);

    // now alpha
    float ratio = timeElapsed / timeToExistFor;
    // Example: a lifetime of 1 s with 0.25 s elapsed gives alpha 0.75, and with 8 frames it gives
    // frame floor(0.25 * 8) = 2.
    curAlpha = 1f - ratio;

    SpriteRenderer mySR = GetComponent<SpriteRenderer>();
    Color newC = mySR.color;
    newC.a = curAlpha;
    mySR.color = newC;


        float frameF = ratio * (explodeFrames.Length);
        curImage = (int)Mathf.Floor(frameF);
        // Guards the case where the ratio reaches 1, which would index one past the last frame.
        if (curImage >= explodeFrames.Length)
        {
            curImage = explodeFrames.Length - 1;
        }
        mySR.sprite = explodeFrames[curImage];
    }

  void Update()
  {
    if (instanceActive)
    {

      float delta = Time.deltaTime;

      timeElapsed += delta;

      if (timeElapsed >= timeToExistFor)
      {
        DisableItem();
      }
      else
      {
        // update variables
 
        curScale += scaleChangePerSec * delta;

        float ratio = 0f;

        if (timeToExistFor > 0f)
        {
          ratio = timeElapsed / timeToExistFor;
        }
        
        // The gravity effect is a speed changed by gravityPerSec each second. A positive rate
        // pulls y down faster over time, and a negative rate pushes it up.
        currentGravityEffect -= gravityPerSec * delta;

        curPos.x += xSpeed * delta;
        curPos.y += ySpeed * delta;
        curPos.y += currentGravityEffect * delta;

        curRotation += rotationDegreesPerSec * delta;
        if (curRotation > 180f) curRotation -= 360f;
        if (curRotation < -180f) curRotation += 360f;

        setTransform();
      }

    }



  }


}
