using UnityEngine;

public class test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Called when this object's renderer leaves or enters all camera views, the editor scene view
	/// included.
	/// </summary>
	void OnBecameInvisible()
	{
		print("xxxxxxxxxx");
	}
	
	void OnBecameVisible()
	{
		print ("yyyyyyyyyyyy");
	}
}
