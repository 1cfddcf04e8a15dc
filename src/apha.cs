/*
 * Fades the panel from fully opaque to transparent over about one second, then deactivates the
 * object.
 */
using UnityEngine;

public class apha : MonoBehaviour {
	
	public	UIPanel p;

	void OnEnable()
	{
		p.alpha = 1;
	}
	
	void Update () 
	{
		p.alpha -= Time.deltaTime;
		if( p.alpha <= 0 )
		{
			NGUITools.SetActive( gameObject, false );
		}
	}
}
