using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The shop: buys the ProductID products through the store, grants what a paid one names, keeps
/// the purchase flags the save holds, and slides the buy offer in after its wait.
/// </summary>
public class IAPController : MonoBehaviour, IStoreListener
{
    private static IAPController _instance;
    public static IAPController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<IAPController>();
            }

            return _instance;
        }
    }

    public bool BoughtPaint;
    public bool BoughtDyno;
    public bool BoughtPaintAndDyno;
    public bool BoughtDriveForFree;
    public bool BoughtEarningsBonus;
    public bool BoughtMoneyEver;
    public bool BoughtTicketsEver;
    public bool BoughtTimeTravelEver;
    public bool BoughtEverythingFlag;
    public bool shownFirstOffer;

    /// <summary>
    /// Seconds before the buy offer slides in, after a start or a reset and after each offer.
    /// </summary>
    public float buyOfferWait;
    /// <summary>
    /// The buy offer's text; the money packs' amount texts in Money order.
    /// </summary>
    public Text buyOfferText;
    public Text[] moneyAmountTexts = new Text[0];

    /// <summary>
    /// What each money pack gives, in Money order (CalculateMoneyToBuy).
    /// </summary>
    public double[] MoneyToBuy = new double[5];

    public bool buying { get; private set; }
    public bool ShowingBuyOffer { get; private set; }

    public bool BoughtAnything => BoughtPaint || BoughtDyno || BoughtPaintAndDyno || BoughtDriveForFree || BoughtEarningsBonus
        || BoughtMoneyEver || BoughtTicketsEver || BoughtTimeTravelEver || BoughtEverythingFlag;

    /// <summary>
    /// The earnings bonus doubles sponsor income and drive prizes.
    /// </summary>
    public double EarningsBonus => BoughtEarningsBonus ? 2 : 1;

    // A money pack is worth these hours of the current money income, at least MinMoneyPerSecond.
    private static readonly int[] moneyPackHours = { 1, 4, 12, 48, 168 };
    private const double MinMoneyPerSecond = 50;
    // Tickets in each ticket pack, in Tickets order.
    private static readonly int[] ticketPacks = { 10, 30, 100 };
    // The products the buy offer sells, beside INGAME_BUY_OFFER_1_NEW, _1, _2, _3 and _4.
    private static readonly ProductID[] offerProducts = { ProductID.ultimateNEW, ProductID.bonus, ProductID.drive, ProductID.smallMoney, ProductID.paintAndDyno };

    private IStoreController store;
    private ProductID purchase;
    private ProductID offeredProduct;

    private void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        foreach (ProductID id in Enum.GetValues(typeof(ProductID)))
            builder.AddProduct(id.ToString(), id >= ProductID.smallMoney && id != ProductID.ultimateNEW ? ProductType.Consumable : ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private void Start()
    {
        CalculateMoneyToBuy();
        StartAllCoroutines();
    }

    /// <summary>
    /// The shop's product buttons: the ProductID's number.
    /// </summary>
    public void BuyProduct(int product)
    {
        Buy((ProductID)product, CartType.Shop);
    }

    /// <summary>
    /// The buy offer's buttons: slides it away, and buys the offered product when buy is true.
    /// </summary>
    public void BuyOffer(bool buy)
    {
        ShowingBuyOffer = false;
        UIController.Instance.SlideBuyOffer(false);
        if (buy)
            Buy(offeredProduct, CartType.SlideOutOffer);
    }

    private void Buy(ProductID id, CartType cartType)
    {
        buying = true;
        purchase = id;
        PluginsController.Instance.SetCartType((int)cartType);
        store.InitiatePurchase(id.ToString());
    }

    public void OnInitialized(IStoreController controller)
    {
        store = controller;
    }

    /// <summary>
    /// A refused purchase grants nothing; the player is told why.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        buying = false;
        StartCoroutine(TellPurchaseFailed(purchase, reason));
    }

    // The store may answer while the panel that asked for the purchase is still open (the drive's
    // money offer): the message waits for it to close, or the panel would drop it.
    private IEnumerator TellPurchaseFailed(ProductID id, PurchaseFailureReason reason)
    {
        while (ModalPanelController.Instance.modalPanelObject.activeSelf)
            yield return null;
        ModalPanelController.Instance.Choice(LanguageController.Instance.INGAME_SORRY, string.Format("{0}: {1}", id, reason), null, delegate() {
        }, delegate() {
        }, 0, 0, LanguageController.Instance.MODAL_PANEL_OK);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        buying = false;
        Product product = e.purchasedProduct;
        Grant((ProductID)Enum.Parse(typeof(ProductID), product.definition.id));
        PluginsController.Instance.RegisterBuy(product.metadata.isoCurrencyCode, (int)(product.metadata.localizedPrice * 100),
            product.definition.type.ToString(), product.definition.id, product.receipt);
        AdController.Instance.CheckIfBought();
        SaveController.Instance.Save(false, false);
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Sets what a paid product names; Restore then applies the flags to the game.
    /// </summary>
    private void Grant(ProductID id)
    {
        switch (id)
        {
            case ProductID.paint:
                BoughtPaint = true;
                break;
            case ProductID.dyno:
                BoughtDyno = true;
                break;
            case ProductID.paintAndDyno:
                BoughtPaintAndDyno = BoughtPaint = BoughtDyno = true;
                break;
            case ProductID.ultimate:
            case ProductID.ultimateNEW:
                BoughtEverythingFlag = BoughtPaint = BoughtDyno = BoughtDriveForFree = BoughtEarningsBonus = true;
                break;
            case ProductID.drive:
                BoughtDriveForFree = true;
                break;
            case ProductID.moneyAndBonus:
                BoughtEarningsBonus = true;
                GiveMoney(Money.big);
                break;
            case ProductID.bonus:
                BoughtEarningsBonus = true;
                break;
            default:
                if (id <= ProductID.extremeMoney)
                    GiveMoney((Money)(id - ProductID.smallMoney));
                else if (id <= ProductID.bigTickets)
                {
                    BoughtTicketsEver = true;
                    TicketsController.Instance.NumberOfTicketsLeft += ticketPacks[id - ProductID.smallTickets];
                }
                else
                {
                    BoughtTimeTravelEver = true;
                    GameController.Instance.Travel((TimeTravel)(id - ProductID.timeTravel6h));
                }
                break;
        }
        Restore();
    }

    private void GiveMoney(Money pack)
    {
        CalculateMoneyToBuy();
        BoughtMoneyEver = true;
        MoneyController.Instance.money += MoneyToBuy[(int)pack];
    }

    /// <summary>
    /// Re-applies what was bought: the paint shop and the dyno open at level 1 and the rates take
    /// the earnings bonus. Also runs after a reset, which takes the buildings back to level 0.
    /// </summary>
    public void Restore()
    {
        if (BoughtPaint)
            Unlock(StateController.Instance.PaintGarage);
        if (BoughtDyno)
            Unlock(StateController.Instance.Dyno);
        MoneyController.Instance.RecalculateEverything();
        UIController.Instance.UpdateEverything();
    }

    private void Unlock(Building building)
    {
        if (building.Level > 0)
            return;
        building.Level = 1;
        BuildingModelController.Instance.ChangeModel(building, true);
    }

    /// <summary>
    /// Works the money packs' amounts out from the current money income and shows them.
    /// </summary>
    public void CalculateMoneyToBuy()
    {
        double perSecond = Math.Max(MoneyController.Instance.mps, MinMoneyPerSecond);
        for (int i = 0; i < MoneyToBuy.Length; i++)
            MoneyToBuy[i] = perSecond * 3600 * moneyPackHours[i];
        for (int i = 0; i < moneyAmountTexts.Length; i++)
            moneyAmountTexts[i].text = string.Format(LanguageController.Instance.MONEY_OFFER_PANEL_AMOUNT, MoneyToBuy[i].ToGoodString());
    }

    /// <summary>
    /// Starts the buy offer's timer; GameController stops it (StopAllCoroutines) during a reset,
    /// which also slides the offer away.
    /// </summary>
    public void StartAllCoroutines()
    {
        ShowingBuyOffer = false;
        StartCoroutine(WaitForBuyOffer());
    }

    /// <summary>
    /// The offered product's text, in the current language.
    /// </summary>
    public void WriteBuyOfferText()
    {
        LanguageController lc = LanguageController.Instance;
        buyOfferText.text = new[] { lc.INGAME_BUY_OFFER_1_NEW, lc.INGAME_BUY_OFFER_1, lc.INGAME_BUY_OFFER_2, lc.INGAME_BUY_OFFER_3, lc.INGAME_BUY_OFFER_4 }[Array.IndexOf(offerProducts, offeredProduct)];
    }

    private IEnumerator WaitForBuyOffer()
    {
        while (true)
        {
            yield return new WaitForSeconds(buyOfferWait);
            // Held back while the car is away; GameController slides the offer away when a drive
            // starts and back in when the car is idle again.
            while (GameController.Instance.gameState != GameState.None)
                yield return null;

            // The first offer a game ever shows is the new everything pack; later ones are random.
            int offer = shownFirstOffer ? UnityEngine.Random.Range(0, offerProducts.Length) : 0;
            shownFirstOffer = true;
            offeredProduct = offerProducts[offer];
            WriteBuyOfferText();
            UIController.Instance.SlideBuyOffer(true);
            ShowingBuyOffer = true;
            while (ShowingBuyOffer)
                yield return null;
        }
    }
}
