/*
 * Shows one shared prompt with title, question, optional RP and money amounts and up to five
 * buttons, reached through a singleton found in the scene. Choice fills the texts, wires each
 * given action to run before ClosePanel, and shows only buttons that got an action. Start routes
 * the back button to the no button, Update re-enables yes once money reaches a threshold, and
 * ClosePanel resets shared state for the next prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System;

public class ModalPanelController : MonoBehaviour
{
    public Text title;
    public Text question;
    public Button yesButton;
    public Button OKButton;

    public Button AdButton;
    public Text OKButtonText;

    public Button noButton;
    public GameObject separators;
    public GameObject noButtonBackground;

    public GameObject RPPlace;
    public GameObject MoneyPlace;

    public Text RPText;
    public Text MoneyText;
    public Text RealMoneyText;
    public Button realMoneyButton;

    /// <summary>
    /// Money amount Update waits for before making yes clickable; zero or below turns that check
    /// off. Choice sets it and ClosePanel puts it back to -1.
    /// </summary>
    public double YesButtonThreshold;
    public GameObject modalPanelContent;

    public GameObject modalPanelObject;
    static ModalPanelController _instance;

    /// <summary>
    /// Searches the scene on first use and caches the result; while none is found (or it was
    /// destroyed) each access searches again and may return null.
    /// </summary>
    public static ModalPanelController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<ModalPanelController>();
            }
            return _instance;
        }
    }



    public void Choice(string title, string question, UnityAction yesEvent, UnityAction noEvent, UnityAction OKEvent, double rp = 0, double money = 0, string okText = null, double yesThreshold = -1, UnityAction realMoneyEvent = null, float realMoneyValue = 0.99f, bool adButtonActive = false)
    {
        // A prompt requested while another is open is dropped, not queued.
        if (modalPanelObject.activeSelf)
            return;



        // Listeners are replaced only when an action is given; a null action keeps the old
        // listeners but hides the button below. The no button's are cleared either way, as back
        // clicks it while hidden.
        if (yesEvent != null)
        {
            yesButton.onClick.RemoveAllListeners();
            yesButton.onClick.AddListener(yesEvent);
            yesButton.onClick.AddListener(ClosePanel);
        }
        noButton.onClick.RemoveAllListeners();
        if (noEvent != null)
        {
            noButton.onClick.AddListener(noEvent);
            noButton.onClick.AddListener(ClosePanel);
        }
        if (OKEvent != null)
        {
            OKButton.onClick.RemoveAllListeners();
            OKButton.onClick.AddListener(OKEvent);
            OKButton.onClick.AddListener(ClosePanel);
            if (okText != null)
                OKButtonText.text = okText;
        }
        if (realMoneyEvent != null)
        {
            realMoneyButton.onClick.RemoveAllListeners();
            realMoneyButton.onClick.AddListener(realMoneyEvent);
            realMoneyButton.onClick.AddListener(ClosePanel);
            // For example, the default 0.99f shows as "$0.99".
            RealMoneyText.text = string.Format("${0:0.00}", realMoneyValue);
        }

        // Choice only ever turns the ad button on, so it stays visible until ClosePanel hides it.
        if (adButtonActive)
            AdButton.gameObject.SetActive(true);

        this.title.text = title.ToUpper();
        this.question.text = question.ToUpper();
        RPText.text = rp.ToGoodString(true);
        MoneyText.text = money.ToGoodString(true);
        // Amount rows show only for positive values, so the default 0 hides them.
        this.RPPlace.SetActive(rp > 0);
        this.MoneyPlace.SetActive(money > 0);
        modalPanelObject.SetActive(true);


        yesButton.gameObject.SetActive(yesEvent != null);
        YesButtonThreshold = yesThreshold;
        noButtonBackground.gameObject.SetActive(noEvent != null);
        OKButton.gameObject.SetActive(OKEvent != null);
        realMoneyButton.gameObject.SetActive(realMoneyEvent != null);

        // Separators appear when both yes and OK are visible, or whenever the ad button is.
        separators.SetActive((yesButton.gameObject.activeSelf && OKButton.gameObject.activeSelf) || AdButton.gameObject.activeSelf);
    }

    void Start()
    {
        TouchControl.Instance.OnBackButtonPressed += OnBackButtonPressed;
    }

    void OnBackButtonPressed()
    {
        // Back acts as a click on no, which runs the no action and closes the panel; a prompt
        // with no no action ignores it.
        if (modalPanelObject.activeSelf)
            noButton.onClick.Invoke();
    }

    void Update()
    {
        // Polls every tenth frame and only ever enables yes: with a threshold of 500, money at 499
        // changes nothing, and at 500 yes becomes clickable.
        if (modalPanelObject.activeSelf && yesButton.gameObject.activeSelf && YesButtonThreshold > 0 && Time.frameCount % 10 == 0)
        {
            if (MoneyController.Instance.money >= YesButtonThreshold)
                yesButton.interactable = true;
        }
    }

    public void ClosePanel()
    {
        modalPanelObject.SetActive(false);
        separators.SetActive(false);
        yesButton.interactable = true;
        AdButton.gameObject.SetActive(false);
        YesButtonThreshold = -1;
        noButton.interactable = true;
        OKButton.interactable = true;
        // Restores the default OK label, because Choice overwrites it only when okText is given.
        OKButtonText.text = LanguageController.Instance.MODAL_PANEL_OK;
        // Sets the content's world y back to -510 and keeps its x and z.
        modalPanelContent.transform.position = new Vector3(modalPanelContent.transform.position.x, -510, modalPanelContent.transform.position.z);
    }
}
