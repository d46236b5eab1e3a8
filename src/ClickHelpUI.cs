/*
 * Shows the linked help UI when a touch lands on this object; coordinates are ignored.
 */
using UnityEngine;

public class ClickHelpUI : MonoBehaviour {
    public ShowHelpUI helpUI;

    private void Start() {
        TouchControl.Instance.OnTouch += OnTouch;
    }

    private void OnTouch(GameObject g, Vector2 coordinates) {
        if (g == gameObject) {
            helpUI.ShowUI();
        }
    }
}
