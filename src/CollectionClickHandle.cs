/*
 * After this object is tapped, each frame it covers a share moveSpeed * deltaTime of the distance
 * to the camera position plus offsetPosition, so it slows as it closes in and keeps following a
 * moving camera.
 */
using UnityEngine;

public class CollectionClickHandle : MonoBehaviour {
    public bool moveToCamera;
    public float moveSpeed = 5.0f;
    public Vector3 offsetPosition = new Vector3(-50, -20, -50);

    // Use this for initialization
    private void Start() {
        TouchControl.Instance.OnTouch += Instance_OnTouch;
    }

    private void Instance_OnTouch(GameObject g, Vector2 coordinates) {
        if (g == gameObject) {
            moveToCamera = true;
        }
    }

    // Update is called once per frame
    private void Update() {
        if (moveToCamera) {
            Vector3 targetPosition = CameraMoveController.Instance.transform.position + offsetPosition;
            transform.position = Vector3.Lerp(transform.position, targetPosition, moveSpeed * Time.deltaTime);
        }
    }
}
