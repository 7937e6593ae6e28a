/*
 * Follows a payment from the remove-ads button or PayManager.pay through the activity's answer,
 * which arrives after a short run, to the saved pay_noad key and the objects it hides.
 * UnityMainActivity.payAnswersSuccess decides whether the activity answers with success. Order
 * callbacks are checked by registering both after an order is known and after a restart that
 * follows orderCrash.
 */
using System.Collections.Generic;
using com.game.common;
using UnityEngine;
using Xunit;

public class PayTests
{
    [Fact]
    public void RemoveAdsPurchaseSavesAndHidesTheButtonTheTipAndEveryBoundObject()
    {
        Play.Start();
        Play.Run(0.1f);
        // The activity answers this payment with success.
        UnityMainActivity.payAnswersSuccess = true;
        Play.Click("PayManager/Canvas/adbtn");
        // Order 0 at 2.99 is the remove-ads purchase.
        Play.Click("PayManager/Canvas/noadtip/Buy");
        Assert.Equal(1, Play.Printed("[activity] pay 0 2.99 Remove advertising"));
        Play.Run(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("pay_noad"));
        foreach (string path in new[] { "PayManager/Canvas/adbtn", "PayManager/Canvas/noadtip", "Canvas/NoAdsBound", "Canvas/NoAdsPay" })
        {
            Assert.False(Play.Find(path).activeSelf, path);
        }
    }

    [Fact]
    public void ASecondPayWhilePendingOnlyToastsAndAFailedPayRunsTheFailureCallback()
    {
        GameScene scene = Play.Start();
        Play.Run(0.1f);
        Play.Click("Canvas/NoAdsPay");
        // The second click finds a payment still pending, so it only toasts.
        Play.Click("Canvas/NoAdsPay");
        Assert.Equal(1, Play.Printed("[activity] pay 0 2.99 Remove advertising"));
        Assert.Equal(1, Play.Printed("[activity] androidToast In the process of payment, if there is no response for a long time, exit the game and re-enter to check whether the payment is successful"));
        Play.Run(0.02f);
        bool paid = false, failed = false;
        // Order 3 is answered with failure, so only the failure callback runs and pay_noad stays
        // unset.
        scene.pay.pay(3, 0.99f, "Coins", () => paid = true, () => failed = true);
        Play.Run(0.02f);
        Assert.Equal(1, Play.Printed("[activity] pay 3 0.99 Coins"));
        Assert.Equal((false, true), (paid, failed));
        Assert.Equal(0, PlayerPrefs.GetInt("pay_noad"));
    }

    [Fact]
    public void OrderZeroRemovesAdsAndOtherOrdersReachTheRegisteredCallbackNowOrWhenItRegisters()
    {
        GameScene scene = Play.Start();
        Play.Run(0.1f);
        List<int> orders = new List<int>();
        // Order 5 arrives before any callback exists and is delivered on the first registration.
        // Registering again does not deliver it a second time.
        scene.pay.orderSuccess("5");
        scene.pay.register_ordercb(orders.Add);
        scene.pay.register_ordercb(orders.Add);
        scene.pay.orderSuccess("6");
        Assert.Equal(new[] { 5, 6 }, orders);
        // Order 0 takes the remove-ads path instead of the callback.
        scene.pay.orderSuccess("0");
        Assert.Equal(1, PlayerPrefs.GetInt("pay_noad"));
        Assert.False(Play.Find("PayManager/Canvas/adbtn").activeSelf);
    }

    [Fact]
    public void AnOrderCrashMakesTheNextStartReplayThePendingOrder()
    {
        GameScene scene = Play.Start();
        scene.pay.pay(4, 0.99f, "Coins", () => { });
        // After orderCrash, the pending order 4 outlives the restart and is delivered to the next
        // registered callback.
        scene.pay.orderCrash();
        Play.Restart();
        int order = -1;
        PayManager._instance.register_ordercb(id => order = id);
        Assert.Equal(4, order);
    }

    [Fact]
    public void RemoveAdButtonShowsWithItsPlaceAndItsTipOpensAndCloses()
    {
        Play.Start();
        Play.Run(0.1f);
        Assert.True(Play.Find("PayManager/Canvas/adbtn").activeSelf);
        // The button follows the active state of Canvas/RemoveAd.
        Play.Find("Canvas/RemoveAd").SetActive(false);
        Assert.False(Play.Find("PayManager/Canvas/adbtn").activeSelf);
        Play.Find("Canvas/RemoveAd").SetActive(true);
        Play.Click("PayManager/Canvas/adbtn");
        Assert.True(Play.Find("PayManager/Canvas/noadtip").activeSelf);
        Play.Click("PayManager/Canvas/noadtip/Close");
        Assert.False(Play.Find("PayManager/Canvas/noadtip").activeSelf);
    }

    [Fact]
    public void RemoveAdButtonAndBoundObjectsHideWhenPaidAndTheButtonInChina()
    {
        GameScene scene = Play.Start(s => PlayerPrefs.SetInt("pay_noad", 1));
        Play.Run(0.1f);
        // With pay_noad set, neither showRemoveAdBt nor re-enabling the place brings back the
        // button or the bound objects.
        scene.pay.showRemoveAdBt();
        Play.Find("Canvas/RemoveAd").SetActive(false);
        Play.Find("Canvas/RemoveAd").SetActive(true);
        foreach (string path in new[] { "PayManager/Canvas/adbtn", "Canvas/NoAdsBound", "Canvas/NoAdsPay" })
        {
            Assert.False(Play.Find(path).activeSelf, path);
        }
        // In China the button is hidden even without a payment.
        Play.Start(s => s.ads.Locale_area = ADManager.gnhw.CN);
        Play.Run(0.1f);
        Assert.False(Play.Find("PayManager/Canvas/adbtn").activeSelf);
    }
}
