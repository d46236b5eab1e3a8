/*
 * Opens the address held in the URL field through Application.OpenURL whenever OpenCustomURL is
 * called.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

	public string URL;

	public void OpenCustomURL() {
		Application.OpenURL (URL);
	}
}
