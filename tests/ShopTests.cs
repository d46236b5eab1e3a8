/*
 * Exercises the shop through IAPController: declined purchases, the timed buy offer, each paid
 * product's grant, the money-pack sizes and what survives a reset. UnityPurchasing.TestPays
 * decides whether a purchase is paid; it stays false by default, so purchases decline unless a
 * test sets it. Tests that set it reset it in finally, so a failed assert cannot leave later tests
 * with paid purchases.
 */
using System;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndTellsThePlayerAlsoFromTheDrivesMoneyOffer()
    {
        Play.StartWithoutTutorial();
        MoneyController.Instance.money = 1000;
        // Product 7 is the small money pack; when declined, it adds no money and leaves the buying
        // flag clear.
        Play.Do("call IAPController.BuyProduct 7");
        Assert.Equal("SORRY", Play.Shown("title"));
        Assert.Equal("SMALLMONEY: PAYMENTDECLINED", Play.Shown("question"));
        Assert.Null(Play.Shown("RealMoneyText"));
        Assert.Equal(1000, MoneyController.Instance.money);
        Assert.False(IAPController.Instance.BoughtAnything);
        Assert.False(IAPController.Instance.buying);
        Play.Do("press ModalPanelController.OKButton");
        Assert.Null(Play.Shown("title"));

        // The drive can't be paid: its offer sells small money; the store answers while that panel is open.
        Play.Do("call GameController.Drive");
        Assert.Equal("$0.99", Play.Shown("RealMoneyText"));
        Play.Do("press ModalPanelController.realMoneyButton");
        Assert.Equal("SMALLMONEY: PAYMENTDECLINED", Play.Shown("question"));
        Assert.Equal(1000, MoneyController.Instance.money);
    }

    [Fact]
    public void TheBuyOfferSlidesInAfterItsWaitFirstWithTheEverythingPackAndAgainAfterADecline()
    {
        Play.StartWithoutTutorial();
        // The first buy offer comes between 115 and 125 seconds and names the everything pack.
        Play.Do("wait 115");
        Assert.Null(Play.Shown("buyOfferText"));
        Play.Do("wait 10");
        Assert.Equal(LanguageController.Instance.INGAME_BUY_OFFER_1_NEW, Play.Shown("buyOfferText"));
        Assert.True(IAPController.Instance.ShowingBuyOffer);

        // Declining hides the offer, and another appears within the next 125 seconds.
        Play.Do("call IAPController.BuyOffer false");
        Assert.Null(Play.Shown("buyOfferText"));
        Play.Do("wait 125");
        Assert.NotNull(Play.Shown("buyOfferText"));
    }

    [Fact]
    public void EachKindOfPaidProductGrantsWhatItNamesHidesTheBannerAndIsSaved()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        // The tutorial is switched off by hand on a fresh save, so the restart later reads only
        // this test's purchases.
        TutorialController.Instance.showTutorial = false;
        TutorialController.Instance.tutorialPanel.SetActive(false);
        IAPController iap = IAPController.Instance;
        MoneyController m = MoneyController.Instance;
        StateController s = StateController.Instance;
        m.researchPoints = 1e6;
        // A sponsor gives a nonzero money income, so the doubling and the time-travel amount can
        // be measured.
        Play.Do("call UIController.BuySponsor 0");
        double mps = m.mps, prize = GameController.Instance.DrivePrize;
        Assert.True(mps > 0);
        Assert.True(GameController.Instance.DriveCost > 0);

        UnityPurchasing.TestPays = true;
        try
        {
            string printed = Play.Printed("call IAPController.BuyProduct 2");
            Assert.True(iap.BoughtPaintAndDyno && iap.BoughtPaint && iap.BoughtDyno);
            Assert.Equal(1, s.PaintGarage.Level);
            Assert.Equal(1, s.Dyno.Level);
            Assert.Contains("[Appodeal] banner hidden", printed);
            Assert.Contains("[GameAnalytics] business event USD 99 NonConsumable paintAndDyno Shop", printed);

            Play.Do("call IAPController.BuyProduct 4");
            Assert.Equal(0, GameController.Instance.DriveCost);

            // The earnings bonus doubles the sponsors' income and the drive prize.
            mps = m.mps;
            Play.Do("call IAPController.BuyProduct 6");
            Assert.Equal(2, iap.EarningsBonus);
            Assert.Equal(2 * mps, m.mps);
            Assert.Equal(2 * prize, GameController.Instance.DrivePrize);

            double money = m.money;
            Play.Do("call IAPController.BuyProduct 8");
            // The +1 margin covers income earned while the purchase is handled.
            Assert.InRange(m.money - money, iap.MoneyToBuy[(int)Money.medium], iap.MoneyToBuy[(int)Money.medium] + 1);
            Assert.True(iap.BoughtMoneyEver);

            Play.Do("call IAPController.BuyProduct 14");
            Assert.Equal(30, TicketsController.Instance.NumberOfTicketsLeft);
            Assert.True(iap.BoughtTicketsEver);

            money = m.money;
            Play.Do("call IAPController.BuyProduct 16", "wait 1");
            Assert.True(iap.BoughtTimeTravelEver);
            // Time travel pays at least 6 hours of income: mps × 21,600 s.
            Assert.True(m.money >= money + m.mps * 6 * 3600);
        }
        finally
        {
            UnityPurchasing.TestPays = false;
        }

        // Restarting on the same folder shows each purchase was saved, including the 30 tickets
        // and the free drive.
        Play.Start(save);
        iap = IAPController.Instance;
        Assert.True(iap.BoughtPaintAndDyno && iap.BoughtDriveForFree && iap.BoughtEarningsBonus && iap.BoughtMoneyEver
            && iap.BoughtTicketsEver && iap.BoughtTimeTravelEver);
        Assert.Equal(30, TicketsController.Instance.NumberOfTicketsLeft);
        Assert.Equal(1, StateController.Instance.Dyno.Level);
        Assert.Equal(0, GameController.Instance.DriveCost);
    }

    [Fact]
    public void TheMoneyPacksAreHoursOfTheIncomeAtLeastFiftyASecondAndShownInTheShop()
    {
        Play.StartWithoutTutorial();
        // With no income the packs use the 50-a-second floor: 180K is 1 hour, then 4, 12, 48 and
        // 168 hours.
        Assert.Equal(new double[] { 180000, 720000, 2160000, 8640000, 30240000 }, IAPController.Instance.MoneyToBuy);
        Play.Do("tap Shop", "wait 2");
        Assert.Equal("+180K money", Play.Shown("MoneyPack 0"));

        MoneyController.Instance.mps = 100;
        IAPController.Instance.CalculateMoneyToBuy();
        // Trace: 100 × 3,600 × 168 = 60,480,000, shown truncated as 60.4M rather than rounded.
        Assert.Equal(100 * 3600 * 168, IAPController.Instance.MoneyToBuy[(int)Money.extreme]);
        Assert.Equal("+60.4M money", Play.Shown("MoneyPack 4"));
    }

    [Fact]
    public void AResetKeepsWhatWasBoughtWorksTheMoneyPacksOutAgainAndRestartsTheOfferWait()
    {
        Play.StartWithoutTutorial();
        IAPController iap = IAPController.Instance;
        UnityPurchasing.TestPays = true;
        try
        {
            // Product 12 is the everything pack, which sets every flag checked below.
            Play.Do("call IAPController.BuyProduct 12");
        }
        finally
        {
            UnityPurchasing.TestPays = false;
        }
        Assert.True(iap.BoughtEverythingFlag && iap.BoughtPaint && iap.BoughtDyno && iap.BoughtDriveForFree && iap.BoughtEarningsBonus);
        Play.Do("wait 125");
        Assert.NotNull(Play.Shown("buyOfferText"));
        MoneyController.Instance.mps = 1000;
        // The packs are recalculated at 1000 a second, so the 180K small pack after the reset
        // shows they were worked out again.
        IAPController.Instance.CalculateMoneyToBuy();

        // ConfirmReset opens the confirmation, and OK carries out the reset.
        Play.Do("call GameController.ConfirmReset false", "wait 1", "press ModalPanelController.OKButton", "wait 5");
        Assert.Equal(1, GameController.Instance.noOfResets);
        Assert.Null(Play.Shown("buyOfferText"));
        Assert.Equal(1, StateController.Instance.PaintGarage.Level);
        Assert.Equal(1, StateController.Instance.Dyno.Level);
        Assert.Equal(0, GameController.Instance.DriveCost);
        Assert.Equal(180000, iap.MoneyToBuy[(int)Money.small]);
        // The reset restarts the offer wait: nothing at 110 seconds, an offer by 125.
        Play.Do("wait 110");
        Assert.Null(Play.Shown("buyOfferText"));
        Play.Do("wait 15");
        Assert.NotNull(Play.Shown("buyOfferText"));
    }
}
