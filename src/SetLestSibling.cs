/*
 * Moves this object to the end or to the start of its parent's child order each time it is
 * enabled.
 */
using UnityEngine;

public class SetLestSibling : MonoBehaviour {

	public bool last = true;
	void OnEnable() {
		if (last)
			transform.SetAsLastSibling ();
		else
			transform.SetAsFirstSibling ();
	}

}
