/*
 * Pulses the object's scale, shrinking for range seconds and then growing for range seconds in a
 * repeating cycle that starts with a shrink on each enable.
 */
using UnityEngine;

public class Scale : MonoBehaviour {
	private	bool big 			= false;
	private	bool small 			= false;
	private float time			= 0;
	public float speed			= 0.1f;
	public float range			= 0.5f;
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		small = true;
		big = false;
		time = 0;
		
	}
	// Update is called once per frame
	void Update () {
		if(small)
		{
			// The step is a fixed amount per frame, not per second, so the size swing depends on
			// frame rate.
			transform.localScale -= new Vector3(speed, speed, 0);
			time = time + Time.deltaTime;
			if(time > range)
			{
				time = 0;
				small = false;
				big = true;
			}
		}
		if(big)
		{
			transform.localScale += new Vector3(speed, speed, 0);
			time = time + Time.deltaTime;
			if(time > range)
			{
				time = 0;
				small = true;
				big = false;
			}
		}
	}
}
