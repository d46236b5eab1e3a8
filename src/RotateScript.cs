using UnityEngine;

public class RotateScript : MonoBehaviour {

	public Vector3 speed = new Vector3 (0, 100, 0); //per second

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so the default turns 100 degrees per second around Y.
		transform.Rotate(speed*Time.deltaTime);
	}
}
