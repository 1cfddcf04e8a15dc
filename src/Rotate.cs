/*
 * Spins the object about its local up axis at speed degrees per second while enabled.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	private		bool	rot;
	public		int		speed = 30;
	
	void OnEnable()
	{
		rot		= true;
	}
	
	void OnDisable()
	{
		rot		= false;
	}
	
	void Update ()
	{
		if(rot)
		{
			transform.Rotate( Vector3.up * speed * Time.deltaTime );
		}
	}
}
