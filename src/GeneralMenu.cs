/*
 * Drops a menu in from above with a bounce: each enable puts it at local y 960, then Update moves
 * it through five stages and stops it at y 0.
 */
using UnityEngine;

public class GeneralMenu : MonoBehaviour {
	
	public	float		stage01Speed;
	public	float		stage02Speed;
	public	float		stage03Speed;
	public	float		stage04Speed;
	public	float		stage05Speed;
	
	private	Transform	myTransform;
	private	bool		moblie;

	enum enum_stage
	{
		stage01 = 0,
		stage02,
		stage03,
		stage04,
		stage05
	}
	
	enum_stage			stage;
	
	void OnEnable()
	{
		if( myTransform == null)
		{
			myTransform = transform;
 
		}
		// Repeated on every enable so that reopening the menu replays the drop; Start sets the
		// same point for the first show.
		myTransform.localPosition = new Vector3( 0.0f, 960, 0.0f );
		
		stage			= enum_stage.stage01;
		
		moblie			= true;
	}
	
	void Start()
	{
		transform.localPosition = new Vector3( 0.0f, 960, 0.0f );
	}
	
	void Update () {
		if( moblie )
		{
			// The path runs down to 0, up to 100, down to 0, up to 50 and down to 0, each leg at
			// its own speed per second. A stage ends on the first frame past its bound, so the
			// menu can overshoot by one frame's movement.
			switch( stage )
			{
				case enum_stage.stage01:
				{
					myTransform.Translate( Vector3.down * stage01Speed * Time.deltaTime );
					
					if( myTransform.localPosition.y <= 0 )
					{
						stage	= enum_stage.stage02;
					}
					
				}
					break;
				case enum_stage.stage02:
				{
					myTransform.Translate( Vector3.up * stage02Speed * Time.deltaTime );
					
					if( myTransform.localPosition.y >= 100 )
					{
						stage	= enum_stage.stage03;
					}
					
				}
					break;
				case enum_stage.stage03:
				{
					myTransform.Translate( Vector3.down * stage03Speed * Time.deltaTime );
					
					if( myTransform.localPosition.y <= 0 )
					{
						stage	= enum_stage.stage04;
					}
					
				}
					break;
				case enum_stage.stage04:
				{
					myTransform.Translate( Vector3.up * stage04Speed * Time.deltaTime );
					
					if( myTransform.localPosition.y >= 50 )
					{
						stage	= enum_stage.stage05;
					}
					
				}
					break;
				case enum_stage.stage05:
				{
					myTransform.Translate( Vector3.down * stage05Speed * Time.deltaTime );
					
					if( myTransform.localPosition.y <= 0 )
					{
						// Only the last leg snaps to exactly zero and stops; after that Update
						// does nothing until the next enable.
						myTransform.localPosition	= new Vector3(0.0f,0.0f,0.0f);
						moblie						= false;
					}
				}
					break;
			}
		}
	}
}
