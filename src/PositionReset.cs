using UnityEngine;

public class PositionReset : MonoBehaviour {
	public	Transform transformParent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies world position and rotation every frame; scale and parenting are left alone.
		transform.position = transformParent.position;
		transform.rotation = transformParent.rotation;
	}
}
