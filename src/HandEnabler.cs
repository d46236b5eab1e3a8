/*
 * Shows four hand objects one after another each time this component is enabled, and hides all
 * four again when it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandEnabler : MonoBehaviour {

	public GameObject hand1;
	public GameObject hand2;
	public GameObject hand3;
	public GameObject hand4;

	void OnEnable() {
		StartCoroutine (EnableHands ());
	}

	void OnDisable() {
		hand1.SetActive (false);
		hand2.SetActive (false);
		hand3.SetActive (false);
		hand4.SetActive (false);
	}

	/// <summary>
	/// The full reveal takes 0.75 s: three 0.25 s waits between the four activations.
	/// </summary>
	IEnumerator EnableHands() {
		hand1.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		hand2.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		hand3.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		hand4.SetActive (true);
	}

}
