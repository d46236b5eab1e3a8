/*
 * When LightsEnded is called, sets the game state to Race and deactivates the lights object.
 */
using UnityEngine;

public class RaceLightsEventHandle : MonoBehaviour {

	public void LightsEnded() {
		GameController.Instance.gameState = GameState.Race;
		gameObject.SetActive (false);
	}
}
