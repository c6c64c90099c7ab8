using UnityEngine;

public class CamTest : MonoBehaviour {

	public float val;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Forces the camera aspect ratio every frame.
		camera.aspect=val;
	}
}
