using UnityEngine;

public class visible : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Fires once the renderer is seen by no camera, the editor scene view included.
	/// </summary>
	void OnBecameInvisible()
	{
		Debug.Log("xxxx");
		print("invisible");
	}
	
	void OnBecameVisible()
	{
		print ("visible");
	}
}
