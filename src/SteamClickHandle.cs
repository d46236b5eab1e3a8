/*
 * Makes an object that can be tapped once. While foundSteam is false it listens for touches, and a
 * touch on this object shows a modal message, sets foundSteam and disables the collider; if
 * foundSteam is already true at Start, it only disables the collider.
 */
using UnityEngine;

public class SteamClickHandle : MonoBehaviour {
	public bool foundSteam;
	private BoxCollider thisBoxCollider;
	private static SteamClickHandle _instance;
	public static SteamClickHandle Instance
	{
		get
		{
			// Finds the scene instance on first use and caches it; Unity's bool test also treats a
			// destroyed instance as missing, which triggers a fresh search.
			if(!_instance)
			{
				_instance = (SteamClickHandle)FindObjectOfType(typeof(SteamClickHandle));
			}
			return _instance;
		}
	}
	// Use this for initialization
	void Start () {
		thisBoxCollider = GetComponent<BoxCollider>();
		if(foundSteam == true){
			thisBoxCollider.enabled = false;
		}
		else{
			TouchControl.Instance.OnTouch += OnTouch;
		}
	}
	
	void OnTouch(GameObject g, Vector2 pos)
	{
		// Every touch arrives here, so this comparison keeps only touches on this object.
		if(g == this.gameObject){
			ModalPanelController.Instance.Choice(LanguageController.Instance.INGAME_NOTHING,LanguageController.Instance.INGAME_STEAM, 
			                                     null,() => { return; },() => { return; },0,0, LanguageController.Instance.INGAME_OH_OK, -1, null, 0.99f, false);
			foundSteam = true;
			thisBoxCollider.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
