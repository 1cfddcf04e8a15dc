/*
 * Shows a swipe hint for one second. Global.direction picks the arrow's rotation and the pair of
 * points the hand moves between. The hand starts at the first point and glides toward the second,
 * then the object hides itself.
 */
using UnityEngine;

public class GuideMenu : MonoBehaviour {

	public	Transform	pointleftbegin;
	public	Transform	pointleftend;
	public	Transform	pointupbegin;
	public	Transform	pointupend;

	public	GameObject	arrow;
	
	private	Transform	pointBegin;
	private	Transform	pointEnd;
	public	GameObject	hand;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		// Values 1 and 2 use the up points in opposite order, and 3 and 4 use the left points; any
		// other value leaves the points from the previous enable, or null on the first one.
		if( Global.direction == 1 )
		{
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
			hand.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			pointBegin	= pointupbegin;
			pointEnd	= pointupend;
		}
		else if( Global.direction == 2 )
		{
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			hand.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			pointBegin	= pointupend;
			pointEnd	= pointupbegin;
		}
		else if( Global.direction == 3 )
		{
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			hand.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			pointBegin	= pointleftbegin;
			pointEnd	= pointleftend;
		}
		else if( Global.direction == 4 )
		{
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
			hand.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			pointBegin	= pointleftend;
			pointEnd	= pointleftbegin;
		}
		hand.transform.position = pointBegin.transform.position;
		Invoke("DestoryGuide",1);
	}
	
	// Update is called once per frame
	void Update () {
		// A lerp factor of 2 * deltaTime closes about that fraction of the remaining gap each
		// frame, so the hand slows as it nears the end point.
		hand.transform.position = Vector3.Lerp(hand.transform.position,pointEnd.transform.position, 2 * Time.deltaTime);
	}
	void DestoryGuide()
	{
		NGUITools.SetActive(gameObject,false);
	}
}
