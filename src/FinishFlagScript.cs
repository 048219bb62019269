/*
 * Sizes and places the finish flag sprite for the current level. It scales the sprite to a 3 by 3
 * unit square and stands it on the map's top ground line, just left of the camera's end-of-level
 * x. Positions are recalculated on Start and again whenever setLevelNumber changes the level.
 */
using UnityEngine;

public class FinishFlagScript : MonoBehaviour
{
  private static float FLAG_SIZE_IN_GRID_UNITS = 3f;

  private int levelNumber;


  private void Awake()
  {
    levelNumber = 1;
  }


  public void setLevelNumber(int pLevel)
  {
    levelNumber = pLevel;
    recalcPositions();
  }


  private void Start()
  {
    recalcPositions();
  }


  private void recalcPositions()
  {
    float height = CameraPlacement.Instance.getViewHeightUnits();
    float ypTop = LevelSpecifics.getMapTopGroundLine(levelNumber);

    Debug.Log("Finish Flag Top = " + ypTop.ToString());
    
    Transform myTrans = GetComponent<Transform>();

    SpriteRenderer mySR = GetComponent<SpriteRenderer>();

    float spWid = mySR.sprite.bounds.size.x;
    float spHt = mySR.sprite.bounds.size.y;

    float desWid = FLAG_SIZE_IN_GRID_UNITS;
    float desHt = FLAG_SIZE_IN_GRID_UNITS;

    // Scale is the desired size over the sprite's own size. Example: a sprite 1.5 units wide gets
    // an x scale of 2.
    float scaleX = desWid / spWid;
    float scaleY = desHt / spHt;
        
    myTrans.localScale = new Vector3(scaleX, scaleY, 1f);



    // One master-scale unit left of the end point. The y below adds half the flag height, so the
    // bottom edge sits on the ground line.
    float xp = CameraPlacement.Instance.getEndLevelXPOnTopLine() - 1f* BikeMaster.Instance.GetMasterScale();

    float yp = ypTop + (FLAG_SIZE_IN_GRID_UNITS * 0.5f);

    myTrans.position = new Vector3(xp, yp, myTrans.position.z);
  }



}
