using UnityEngine;

/// <summary>
/// Singleton spark drawn on the interface bar, redrawn each frame at the last position given.
/// </summary>
public class UIBarSparks : MonoBehaviour
{
	public static UIBarSparks Instance;

	private static float TIME_TO_CHANGE = 2f;

	public Sprite[] SparkAnimFrames;

	private bool isDisabled;
	private float posX;
	private float posY;
	private float posBaseScale;
	private float timeCount;

	
	// Use this for initialization
	void Awake()
	{
		if( Instance == null )
			Instance = this;
		else if( Instance != this )
			Destroy( gameObject );

		if( Instance == this )
		{
			isDisabled = false;
			timeCount = 0f;
		}
	}


	// Use this for initialization
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{
	}


	/// <summary>
	/// Once disabled this has no path back to enabled; later calls with shouldBeDisabled false only
	/// store the position.
	/// </summary>
	public void set_Everything( float xp, float yp, float baseScale, bool shouldBeDisabled )
	{
		if( shouldBeDisabled )
		{
			if( !isDisabled )
			{
				this.gameObject.SetActive( false );
				isDisabled = true;
			}
		}
		else
		{
			posX = xp;
			posY = yp;
			posBaseScale = baseScale;
		}
	}


	// LateUpdate is called after all Update functions have been called.  This will be called
	// once per frame.
	void LateUpdate()
	{
		// The spark hides for good once the frame has crashed, exploded or stopped for the end.
		if( Frame.Instance.hasFrameCrashed() || Frame.Instance.hasFrameExploded() || Frame.Instance.hasAlreadyStoppedforEnd() )
		{
			this.gameObject.SetActive( false );
			return;
		}

		Transform attachedTransform = this.GetComponent<Transform>();
		timeCount += Time.deltaTime;

		if( timeCount >= TIME_TO_CHANGE )
		{
			timeCount = 0f;
			//choose a random frame #
			int animFrameChosen = (int)( Mathf.Floor( Random.Range( 0f, SparkAnimFrames.Length - 0.1f ) ) );
			this.GetComponent<SpriteRenderer>().sprite = SparkAnimFrames[ animFrameChosen ];
		}

		//scale it
		float highScale = posBaseScale * 0.5f;
		// Scale jitters every frame between half and one and a half times the base scale.
		float scaleXY = Random.Range( posBaseScale - highScale, posBaseScale + highScale );
		attachedTransform.localScale = new Vector3( scaleXY, scaleXY, 1 );

		//rotate it
		float finalRotZ = Random.Range( 0f, 360f );
		attachedTransform.rotation = Quaternion.Euler( 0, 0, finalRotZ );

		//move it
		attachedTransform.position = new Vector3( posX, posY, attachedTransform.position.z );
	}
}
