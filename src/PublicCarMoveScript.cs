/*
 * Moves a pooled traffic car by a fixed offset every frame. After trigger contact the faster car
 * eases down to the slower car's speed. Once its x leaves the spawn bounds, the car is deactivated
 * and added back to PublicCarPoolController's pool.
 */
using UnityEngine;

public class PublicCarMoveScript : MonoBehaviour {

	public Vector3 speed;
	public bool slowDown;
	public Vector3 slowDownSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (slowDown) {
			speed = Vector3.Lerp (speed, slowDownSpeed, 2*Time.deltaTime);
			// Easing stops once x is within 0.1 of the target; for example, 1.0 easing toward 0.5
			// at 2×deltaTime per frame.
			if (speed.x - slowDownSpeed.x < 0.1f)
				slowDown = false;
		}
		// The offset is not scaled by deltaTime, so speed is a distance per frame.
		transform.Translate (speed);
		if (transform.position.x < PublicCarPoolController.Instance.spawnPositionBottomRight.x || transform.position.x > PublicCarPoolController.Instance.spawnPositionTopRight.x) {
			gameObject.SetActive (false);
			PublicCarPoolController.Instance.Pool.Add (this);
		}
	}

	void OnTriggerEnter(Collider other) {
		var otherCar = other.GetComponent<PublicCarMoveScript> ();
		// The faster of the two cars takes the slower one's speed as its target.
		if (otherCar.speed.x > speed.x) {
			otherCar.slowDown = true;
			otherCar.slowDownSpeed = speed;
		} else {
			slowDown = true;
			slowDownSpeed = otherCar.speed;
		}
	}
}
