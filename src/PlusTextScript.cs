/*
 * Animates a floating reward marker from where it is enabled toward the research points text or
 * the money-per-second text, shrinking it as it goes. After 0.75 s it hands itself back through
 * PlusTexts.DestroyObject, flashes the matching text and credits pointsToAdd through
 * MoneyController. The rp flag picks the target, the icon and the kind of points.
 */
using UnityEngine;

public class PlusTextScript : MonoBehaviour {
	public GameObject wrench;
	public GameObject dollar;
	float total = 0.75f, current = 0;
	Vector3 startPosition, deltaPosition;
	/// <summary>
	/// Scale change applied over the animation, taking each axis from 1 toward 0.2.
	/// </summary>
	Vector3 deltaScale = new Vector3 (-0.8f, -0.8f, -0.8f);
	public double pointsToAdd;
	public bool rp = true;

	void OnEnable () {
		wrench.SetActive (rp);
		dollar.SetActive (!rp);
		startPosition = transform.position;
		// The offset is measured once on enable, so the marker does not follow the target text if
		// that text moves later.
		deltaPosition = (rp ? UIController.Instance.ResearchPointsText.transform.position : UIController.Instance.MoneyPerSecondText.transform.position) - transform.position;
		transform.localScale = Vector3.one;
	}
	// Update is called once per frame
	void Update () {
		transform.localScale = Statics.Ease_In_Quintic (current, total, Vector3.one, deltaScale);
		transform.position = Statics.Ease_In_Quintic (current, total, startPosition, deltaPosition);
		current += Time.deltaTime;
		if (current >= total) {
			// Reset so that a reused marker starts its animation from the beginning.
			current = 0;
			UIController.Instance.PlusTexts.DestroyObject (this.gameObject);
			if (rp) {
				UIController.Instance.FlashResearchPointsText ();
			} else {
				UIController.Instance.FlashMoneyText ();
			}
			MoneyController.Instance.AddTapPoints (pointsToAdd, rp);
		}
	}
}
