/*
 * Handles a tap on the daily-bonus object: logs the reward to analytics, opens a welcome dialog
 * with the day streak and reward, and deactivates the object so it cannot be tapped again.
 */
using UnityEngine;
using UnityEngine.Events;

public class ClickToShowUI : MonoBehaviour {

    // Use this for initialization
    private void Start() {
        TouchControl.Instance.OnTouch += OnTouch;
    }

    private void OnTouch(GameObject g, Vector2 coordinates) {
        if (g == gameObject) {
            // The reward is clamped to float.MaxValue before the cast, because the analytics call
            // takes a float.
            float value = GameController.Instance.everyDayBonusReward > float.MaxValue ? float.MaxValue : (float)GameController.Instance.everyDayBonusReward;
            PluginsController.Instance.RegisterCurrencyEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "RP", value, "ingame", "everyDayReward");

            // Both dialog callbacks spawn a floating text at screen centre showing the reward
            // times the reset bonus.
            UnityAction callback = delegate {
                UIController.Instance.PlusTexts.GetObject(new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2), GameController.Instance.everyDayBonusReward * GameController.Instance.resetBonus);
            };

            ModalPanelController.Instance.Choice(
                LanguageController.Instance.INGAME_WELCOME_AGAIN,
                string.Format(LanguageController.Instance.INGAME_ITS_ANOTHER_DAY, GameController.Instance.noOfDaysInARow),
                null,
                callback,
                callback,
                rp: GameController.Instance.everyDayBonusReward * GameController.Instance.resetBonus,
                money: 0,
                okText: LanguageController.Instance.INGAME_THANKS);

            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    private void Update() {
    }
}
