/*
 * Shows the linked background while this object is enabled, and hides it on disable if it still
 * exists.
 */
using UnityEngine;

public class UIConnect : MonoBehaviour {

	public	GameObject	bg;
	
	void OnEnable()
	{
		NGUITools.SetActive( bg, true );
	}
	
	void OnDisable()
	{
		if( bg != null )
		{
			NGUITools.SetActive( bg, false );
		}
	}
}
