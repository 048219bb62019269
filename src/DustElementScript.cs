/*
 * Animates one pooled dust particle over a fixed lifetime. receiveData stores start and end values
 * for sprite frame, scale, gravity, x and y speed, spin and alpha, then places and shows the
 * object. Each frame, Update turns elapsed time into a 0 to 1 ratio and interpolates every
 * property between its start and end values. It passes each one through
 * Accelerator.linearValueToCurve with that property's own mode, integrates speed and spin into
 * position and angle, and writes the result through setTransform. When elapsed time reaches the
 * lifetime the object deactivates itself, and isLiveOnScreen reports this so an owner can hand it
 * new data.
 */
using UnityEngine;





public class DustElementScript : MonoBehaviour
{

  




    /// <summary>
    /// Frames are indexed by the image numbers given to receiveData, so the start and end image
    /// numbers are expected to be valid indices here, since setTransform reads
    /// availableFrames[currentImage] directly.
    /// </summary>
    public Sprite[] availableFrames;

    private int startImage;
    private int endImage;
    private int currentImage;
    /// <summary>
    /// Each field ending in AccelType is the mode handed to Accelerator.linearValueToCurve for that
    /// one property.
    /// </summary>
    private int imageAccelType;

    private float startScale;
    private float endScale;
    private float currentScale;
    private int scaleAccelType;

    private float startGravityEffectPerSec;
    private float endGravityEffectPerSec;
    private float currentGravityEffectPerSec;
    private int gravityAccelType;

    private Vector2 startRawSpeedPerSec;
    private Vector2 endRawSpeedPerSec;
    private int xSpeedAccelType;
    private int ySpeedAccelType;
    /// <summary>
    /// Speed actually applied this frame: the curved raw speed, with the current gravity effect
    /// added to y.
    /// </summary>
    private Vector2 currentActualSpeedPerSec;
    /// <summary>
    /// Position is simulated here and copied to the Transform, which keeps its own z.
    /// </summary>
    private Vector2 currentPosition;



    private float startDegreesPerSec;
    private float endDegreesPerSec;
    private float currentDegreesPerSec;
    private int rotationAccelType;
    /// <summary>
    /// Current z angle in degrees, wrapped back toward -180..180 in Update.
    /// </summary>
    private float curRotationAngle;

    private float startAlpha;
    private float endAlpha;
    private float curAlpha;
    private int alphaAccelType;

    private float startTime;
    private float timeElapsed;
    private float timeToExistFor;

    /// <summary>
    /// True from receiveData until the lifetime runs out; Update does nothing while it is false.
    /// </summary>
    private bool dustElementActive;

    private static Vector3 UpVec = new Vector3(0, 1, 0);




    /// <summary>
    /// Zeroes the vector state before any receiveData call sets its components one by one.
    /// </summary>
    private void Awake()
    {
        startRawSpeedPerSec = new Vector2(0, 0);
        endRawSpeedPerSec = new Vector2(0, 0);
        currentActualSpeedPerSec = new Vector2(0, 0);
        currentPosition = new Vector2(0, 0);
    }


    /// <summary>
    /// Called by Update once the lifetime ends; after this isLiveOnScreen returns false and the
    /// element can be given new data.
    /// </summary>
    public void DisableItem()
    {
        gameObject.SetActive(false);
        dustElementActive = false;
    }


    public bool isLiveOnScreen()
    {
        return dustElementActive;
    }

    /// <summary>
    /// Starts a new lifetime: every current value begins at its start value, elapsed time resets to
    /// zero, and the object is activated and drawn at once. A lifetime of zero or less ends on the
    /// first Update, so the element is drawn only once.
    /// </summary>
    public void receiveData(float pXpStart, float pYpStart, int pStartImage, int pEndImage, int pImageAccelType, float pStartScale, float pEndScale, int pScaleAccelType, float pStartGravityEffectPerSec, float pEndGravityEffectPerSec, int pGravityAccelType, float pStartRawXSpeedPerSec, float pStartRawYSpeedPerSec, float pEndRawXSpeedPerSec, float pEndRawYSpeedPerSec, int pXSpeedAccelType, int pYSpeedAccelType, float pStartDegreesPerSec, float pEndDegreesPerSec, int pRotationAccelType, float pStartRotationAngle, float pStartAlpha, float pEndAlpha, int pAlphaAccelType, float pTimeToExistFor)
    {
        startImage = pStartImage;
        endImage = pEndImage;
        currentImage = pStartImage;
        imageAccelType = pImageAccelType;

        startScale = pStartScale;
        endScale = pEndScale;
        currentScale = pStartScale;
        scaleAccelType = pScaleAccelType;

        startGravityEffectPerSec = pStartGravityEffectPerSec;
        endGravityEffectPerSec = pEndGravityEffectPerSec;
        currentGravityEffectPerSec = pStartGravityEffectPerSec;
        gravityAccelType = pGravityAccelType;

        startRawSpeedPerSec.x = pStartRawXSpeedPerSec;
        startRawSpeedPerSec.y = pStartRawYSpeedPerSec;
        endRawSpeedPerSec.x = pEndRawXSpeedPerSec;
        endRawSpeedPerSec.y = pEndRawYSpeedPerSec;
        xSpeedAccelType = pXSpeedAccelType;
        ySpeedAccelType = pYSpeedAccelType;

        currentActualSpeedPerSec.x = pStartRawXSpeedPerSec;
        currentActualSpeedPerSec.y = pStartRawYSpeedPerSec;
        currentPosition.x = pXpStart;
        currentPosition.y = pYpStart;

        startDegreesPerSec = pStartDegreesPerSec;
        endDegreesPerSec = pEndDegreesPerSec;
        currentDegreesPerSec = pStartDegreesPerSec;
        rotationAccelType = pRotationAccelType;
        curRotationAngle = pStartRotationAngle;

        startAlpha = pStartAlpha;
        endAlpha = pEndAlpha;
        curAlpha = pStartAlpha;
        alphaAccelType = pAlphaAccelType;

        startTime = Time.time;
        timeElapsed = 0f;
        timeToExistFor = pTimeToExistFor;

        dustElementActive = true;

 
        // Guarded assignment of the starting frame.
        if ((currentImage >= 0) && (currentImage < availableFrames.Length))
        {
            GetComponent<SpriteRenderer>().sprite = availableFrames[currentImage];
        }

        gameObject.SetActive(true);


      setTransform();

    }

    /// <summary>
    /// Copies the simulated state to the object: position keeps the existing z, rotation is about z
    /// only, scale is uniform in x and y with z kept, and only the alpha channel of the colour
    /// changes.
    /// </summary>
    private void setTransform()
    {
        Transform myTrans = GetComponent<Transform>();

        myTrans.position = new Vector3(currentPosition.x, currentPosition.y, myTrans.position.z);

        myTrans.localRotation = Quaternion.Euler(0, 0, curRotationAngle);

        myTrans.localScale = new Vector3(currentScale, currentScale, myTrans.localScale.z);

        SpriteRenderer mySR = GetComponent<SpriteRenderer>();
        Color newC = mySR.color;
        newC.a = curAlpha;
        mySR.color = newC;

        mySR.sprite = availableFrames[currentImage];

    }

    void Update()
    {

        if (isLiveOnScreen())
        {


            float delta = Time.deltaTime;

            timeElapsed += delta;

            // Lifetime over, so the object is deactivated instead of stepped, and none of the
            // interpolation below runs this frame.
            if (timeElapsed >= timeToExistFor)
            {
                DisableItem();
            }
            else
            {
                // update variables use Accelerator.linearValueToCurve(pPreValue, pStart, pEnd, mode)

                float ratio = timeElapsed / timeToExistFor;

                // Defensive clamp; in this branch timeElapsed is below timeToExistFor, so the
                // ratio is normally already in [0,1).
                if (ratio < 0f)
                {
                    ratio = 0f;
                }
                if (ratio > 1f)
                {
                    ratio = 1f;
                }

                // Need to be careful with ints, so convert them into floats. Solidly bracket the range for the floats too
                // then when I want the int calc at the end, convert back from solid floats
                float start = (float)startImage;
                float end = (float)endImage;
                // The larger end gets 0.99 added so flooring gives each frame in the range a share
                // of the lifetime. Example: start 2, end 5 becomes 2 to 5.99; at ratio 0.5 curF is
                // 3.995 and floors to 3, and near ratio 1 it floors to 5. Descending, 5 to 2
                // becomes 5.99 to 2.
                if (end > start) end += 0.99f;
                else start += 0.99f;

                float curF = start + (end - start) * ratio;
                // The curve is applied to the bracketed float before flooring, so the mode shapes
                // how quickly frames advance.
                curF = Accelerator.linearValueToCurve(curF, start, end, imageAccelType);

                // turn back into ints
                     currentImage = (int)Mathf.Floor(curF);
                // Keeps the frame inside the given image range in either direction, in case the
                // curve returns a value past the bracket.
                if (endImage > startImage)
                {
                    if (currentImage > endImage) currentImage = endImage;
                    if (currentImage < startImage) currentImage = startImage;
                }
                else
                {
                    if (currentImage > startImage) currentImage = startImage;
                    if (currentImage < endImage) currentImage = endImage;
                }



                // Scale, gravity, both speed axes, spin rate and alpha all follow the same
                // pattern: linear interpolation by ratio, then reshaped by that property's mode.
                currentScale = startScale + (endScale - startScale) * ratio;
                currentScale = Accelerator.linearValueToCurve(currentScale, startScale, endScale, scaleAccelType);

                currentGravityEffectPerSec = startGravityEffectPerSec + (endGravityEffectPerSec - startGravityEffectPerSec) * ratio;
                currentGravityEffectPerSec = Accelerator.linearValueToCurve(currentGravityEffectPerSec, startGravityEffectPerSec, endGravityEffectPerSec, gravityAccelType);

                float calcXSpeedPerSec = startRawSpeedPerSec.x + (endRawSpeedPerSec.x - startRawSpeedPerSec.x) * ratio;
                calcXSpeedPerSec = Accelerator.linearValueToCurve(calcXSpeedPerSec, startRawSpeedPerSec.x, endRawSpeedPerSec.x, xSpeedAccelType);

                float calcYSpeedPerSec = startRawSpeedPerSec.y + (endRawSpeedPerSec.y - startRawSpeedPerSec.y) * ratio;
                calcYSpeedPerSec = Accelerator.linearValueToCurve(calcYSpeedPerSec, startRawSpeedPerSec.y, endRawSpeedPerSec.y, ySpeedAccelType);
      
      
                currentActualSpeedPerSec.x = calcXSpeedPerSec;
                // Gravity is a speed added to y, interpolated like the other values. Example: a
                // raw y speed of 1 with a gravity effect of -3 gives -2, so y falls 2 units per
                // second.
                currentActualSpeedPerSec.y = calcYSpeedPerSec + currentGravityEffectPerSec;

                // Explicit step by frame time, so the distance moved depends on the speed at this
                // frame only.
                currentPosition.x += currentActualSpeedPerSec.x * delta;
                currentPosition.y += currentActualSpeedPerSec.y * delta;

                currentDegreesPerSec = startDegreesPerSec + (endDegreesPerSec - startDegreesPerSec) * ratio;
                currentDegreesPerSec = Accelerator.linearValueToCurve(currentDegreesPerSec, startDegreesPerSec, endDegreesPerSec, rotationAccelType);

                curRotationAngle += currentDegreesPerSec * delta;
                // A single wrap per frame is enough while one frame's turn is under 360 degrees.
                // Example: 175 plus 10 gives 185, which becomes -175.
                if (curRotationAngle < -180.0f) curRotationAngle += 360.0f;
                if (curRotationAngle > 180.0f) curRotationAngle -= 360.0f;

             


                curAlpha = startAlpha + (endAlpha - startAlpha) * ratio;
                curAlpha = Accelerator.linearValueToCurve(curAlpha, startAlpha, endAlpha, alphaAccelType);


                // Draws the updated state only while the element is still live.
                setTransform();
            }
        }
    }
}
