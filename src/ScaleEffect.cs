using UnityEngine;

public class ScaleEffect : MonoBehaviour {
	
	private		float lbv_scaleVal = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// 1.2 at x = 0, falling linearly and held at 1.0 once |x| reaches 0.2; x = 0.1 gives 1.1.
		lbv_scaleVal = 1.2f - Mathf.Abs( transform.position.x );
		
		if( lbv_scaleVal < 1.0f )
		{
			lbv_scaleVal = 1.0f;
		}
		
		transform.localScale = new Vector3( lbv_scaleVal, lbv_scaleVal, 1.0f );
		
	}
}
