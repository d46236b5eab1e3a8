/*
 * Shows the on image while the sibling Toggle is checked and the off image otherwise, syncing once
 * at Start and again on every value change.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode] 
public class ToggleSwap : MonoBehaviour {
	
	public Image on;
	public Image off;
	public Toggle thisToggle;
	
	void Awake () {
		thisToggle = GetComponent<Toggle>();
		thisToggle.onValueChanged.AddListener(OnValueChanged);
	}
	
	void Start () {
		OnValueChanged(thisToggle.isOn);
	}
	
	void OnValueChanged(bool check){
		on.gameObject.SetActive(check);
		off.gameObject.SetActive(!check);
	}
}
