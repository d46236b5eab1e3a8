/*
 * Records a rest position for a physics object one second after Start, unless customPos keeps the
 * inspector's targetPos. Setting goToTargetPosition to true turns off gravity, collisions and
 * physics motion, then DOTween moves the object back to targetPos and to zero rotation over one
 * second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PositionScript : MonoBehaviour {
	
	public Vector3 targetPos;

	public bool disapear, customPos;

	private bool _goToTargetPosition;
	public bool goToTargetPosition {
		get {
			return _goToTargetPosition;
		} set {
			// Only true starts the move; false just stores the flag and leaves physics as it is.
			if (value) {
				// When disapear is false this re-activates the object; when it is true the object
				// is hidden.
				gameObject.SetActive (!disapear);
				rigid.useGravity = false;
				rigid.isKinematic = true;
				boxcoll.enabled = false;
				transform.DOMove (targetPos, 1f).SetEase (Ease.OutCubic);
				transform.DORotate (Vector3.zero, 1f).SetEase (Ease.OutCubic);
			}
			_goToTargetPosition = value;
		}
	}

	[HideInInspector]
	public Rigidbody rigid;
	[HideInInspector]
	public BoxCollider boxcoll;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody> ();
		boxcoll = GetComponent<BoxCollider> ();
		StartCoroutine (SetPosition ());
	}
	
	IEnumerator SetPosition() {
		// Setting goToTargetPosition within this first second uses whatever targetPos held before.
		yield return new WaitForSeconds (1f);
		if (!customPos) targetPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
