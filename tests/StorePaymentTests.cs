/*
 * Runs purchases through the Google Play and App Store payment providers and reads the printed log
 * to see how each one ends. Start installs a provider on the game's own PaymentManager, calls Init
 * and runs the engine, after which the items carry store names and prices. Each test then sets
 * whether the store pays, buys an item, runs the engine again and checks the done line.
 */
using UnityEngine;
using Xunit;

// Reads what the run prints (GA takes the log callback)
public class StorePaymentTests : PrintedOutput {
  const string Failed = "The purchase did not go through.";

  static PaymentManager payment => Game.inst.platform.payment;

  static T Start<T>(string platform) where T : PaymentSupport, new() {
    TestHost.Start(platform);
    T store = new T();
    payment.Add(store);
    payment.Init();
    Engine.Run(4, 1);
    return store;
  }

  static void Buy(string id) {
    payment.BuyItem(payment.items[id]);
  }

  [Theory]
  [InlineData("coins.10000", true, true, "paid")]
  [InlineData("coinmultiplier.2", true, false, "paid")]
  [InlineData("coins.10000", false, false, Failed)]
  public void GoogleConsumesPaidConsumables(string id, bool pays, bool consumed, string outcome) {
    PaymentSupportGoogle google = Start<PaymentSupportGoogle>("Android");
    IAPDef coins = payment.items["coins.10000"];
    Assert.Equal(new[] { "10000 Coins", "$0.99", "USD" }, new[] { coins.name, coins.pricetag, coins.realCurrency });
    AndroidInAppPurchaseManager.pays = pays;
    Buy(id);
    // The purchase stays pending until the run below settles it, whether it is paid or not.
    Assert.True(google.HasPendingPurchases());
    Engine.Run(4, 1);

    // Of the rows shown, only the paid coins purchase is consumed; the multiplier is paid but not
    // consumed.
    Assert.Equal(consumed, _out.ToString().Contains("Google IAP consumed: True 0"));
    Assert.Contains("done: " + id + " " + outcome, _out.ToString());
    Assert.False(google.HasPendingPurchases());
  }

  [Theory]
  [InlineData(false, "paid")]
  [InlineData(true, Failed)]
  public void AppStorePaidIsDoneIfVerified(bool forged, string outcome) {
    Start<PaymentSupportIOS>("IPhonePlayer");
    IOSInAppPurchaseManager.pays = true;
    IOSInAppPurchaseManager.forgedReceipt = forged;
    Buy("keys.15");
    Engine.Run(4, 1);

    Assert.Contains("started: keys.15", _out.ToString());
    Assert.Contains("done: keys.15 " + outcome, _out.ToString());
  }

  [Fact]
  public void AppStoreFailedRestore() {
    Start<PaymentSupportIOS>("IPhonePlayer");
    // The last setting in the iOS list is toggled to start a restore, which this test expects to
    // fail.
    Game.inst.platform.settings[^1].ToggleSetting();
    Engine.Run(4, 1);

    Assert.Contains("done: (noproduct) Purchases could not be restored.", _out.ToString());
  }
}
