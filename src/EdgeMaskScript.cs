/*
 * Places one edge mask sprite over a horizontal span, a little taller than the view, and keeps it
 * vertically locked to the camera each frame.
 */
using UnityEngine;

public class EdgeMaskScript : MonoBehaviour
{
	//other
	bool				edgeIsActive;
	float				scaleX;
	float				scaleY;
	float				xpCtr;
	float				ypCtr;

	public void 	ActivateItem(float leftEdgeInGridUnits, float rightEdgeInGridUnits)
	{
		if (CameraPlacement.Instance != null) {
			// An empty or reversed span leaves the mask inactive, and nothing happens without
			// CameraPlacement.
			if (leftEdgeInGridUnits < rightEdgeInGridUnits) {
				xpCtr = leftEdgeInGridUnits + ((rightEdgeInGridUnits - leftEdgeInGridUnits) * 0.5f);
				ypCtr = 0.0f;
				//GameObject
				if (CameraPlacement.Instance != null)
				{
					ypCtr = CameraPlacement.Instance.getCameraYPos();
				}
				float viewHeight = CameraPlacement.Instance.getViewHeightUnits();

				//derive our scale
				//GameObject
				Transform edgeTransform = GetComponent<Transform>();
				//GameObject
				SpriteRenderer edgeRenderer = GetComponent<SpriteRenderer>();
				float	fSizeX = edgeRenderer.sprite.bounds.size.x;
				float	fSizeY = edgeRenderer.sprite.bounds.size.y;

				//prepare height to match type of half or full split overlap
				//GameObject
				
				float	edgeHeight = viewHeight * 1.1f;

				// Stretches the sprite's native size to the span: a 2-unit-wide sprite over a
				// 3-unit gap gets scaleX 1.5. The height is the view height times 1.1, divided by
				// the sprite height.
				float scaleX = (rightEdgeInGridUnits - leftEdgeInGridUnits) / fSizeX;
				float scaleY = edgeHeight / fSizeY;

				//set our scale
				edgeTransform.localScale = new Vector3(scaleX, scaleY, 1.0f);

				edgeTransform.position = new Vector3(xpCtr, ypCtr, edgeTransform.position.z);

				//GameObject
				gameObject.SetActive(true);

				//other
				edgeIsActive = true;
			}
		}
	}

	public void		DisableItem()
	{
		//GameObject
		gameObject.SetActive(false);
		//other
		edgeIsActive = false;		
	}

	public bool 	isLiveOnScreen() {
		return edgeIsActive;
	}

	void LateUpdate()
	{
		if (isLiveOnScreen ()) {

			//GameObject
			Transform edgeTransform = GetComponent<Transform>();

			//sneaky
			ypCtr = 0.0f;
			//GameObject
			if (CameraPlacement.Instance != null)
			{
				ypCtr = CameraPlacement.Instance.getCameraYPos();
			}
			// Only y follows the camera; x stays at the centre computed on activation.
			edgeTransform.position = new Vector3(xpCtr, ypCtr, edgeTransform.position.z);
		}
	}
}
