using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest widget: the current quest's text, and the quest panel (a modal) where a completed
/// quest is claimed.
/// </summary>
public class QuestUIController : MonoBehaviour {
    public GameObject questWidget;
    public Text questText;

    private static QuestUIController _instance;
    public static QuestUIController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<QuestUIController>();
            }
            return _instance;
        }
    }

    private static string QuestText {
        get {
            QuestController.Quests quest = QuestController.Instance.currentQuest;
            return quest == QuestController.Quests.UpgradeGarage ? LanguageController.Instance.QUEST_MODAL_PANEL_QUEST_LVL_20
                : quest == QuestController.Quests.DriveCar ? LanguageController.Instance.QUEST_MODAL_PANEL_QUEST_DRIVE_CAR : null;
        }
    }

    /// <summary>
    /// Shows the widget while there is a quest (hidden during a drive).
    /// </summary>
    public void ActivateQuest(bool active) {
        questWidget.SetActive(active && QuestText != null);
        questText.text = LanguageController.Instance.QUEST_MODAL_PANEL_TITLE + ": " + QuestText
            + (QuestController.Instance.completed ? "  " + LanguageController.Instance.QUEST_MODAL_PANEL_CLAIM + "!" : "");
    }

    /// <summary>
    /// The widget's button: the quest panel, with the reward and the claim button once done.
    /// </summary>
    public void ShowQuestPanel() {
        QuestController q = QuestController.Instance;
        ModalPanelController.Instance.Choice(LanguageController.Instance.QUEST_MODAL_PANEL_TITLE, QuestText, null, delegate {
        }, q.completed ? q.ClaimQuestReward : delegate {
        }, q.Reward, 0, q.completed ? LanguageController.Instance.QUEST_MODAL_PANEL_CLAIM : null);
    }
}
