/*
 * Mirrors the object's z rotation, so 30° becomes -30° (read back as 330°), and clears any x and y
 * rotation.
 */
using UnityEngine;

public class HandRotator : MonoBehaviour {

	public void Rotate() {
		this.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, this.transform.rotation.eulerAngles.z * -1));
	}

}
