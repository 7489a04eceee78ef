using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StorePaymentTests {
  const string Failed = "The purchase did not go through.";
  readonly List<string> log = new();

  T Start<T>(string platform) where T : PaymentSupport, new() {
    TestHost.Start(platform);
    Application.RegisterLogCallback((line, _, _) => log.Add(line));
    T store = new T();
    Game.inst.platform.payment.Add(store);
    Game.inst.platform.payment.Init();
    Engine.Run(4, 1);
    return store;
  }

  static void Buy(string id) {
    Game.inst.platform.payment.BuyItem(Game.inst.platform.payment.items[id]);
  }

  [Theory]
  [InlineData("coins.10000", true, true, "paid")]
  [InlineData("coinmultiplier.2", true, false, "paid")]
  [InlineData("coins.10000", false, false, Failed)]
  public void GoogleConsumesPaidConsumables(string id, bool pays, bool consumed, string outcome) {
    PaymentSupportGoogle google = Start<PaymentSupportGoogle>("Android");
    IAPDef coins = Game.inst.platform.payment.items["coins.10000"];
    Assert.Equal(new[] { "10000 Coins", "$0.99", "USD" }, new[] { coins.name, coins.pricetag, coins.realCurrency });
    AndroidInAppPurchaseManager.pays = pays;
    Buy(id);
    Assert.True(google.HasPendingPurchases());
    Engine.Run(4, 1);

    Assert.Equal(consumed, log.Contains("Google IAP consumed: True 0"));
    Assert.Contains(log, l => l.EndsWith("done: " + id + " " + outcome));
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

    Assert.Contains(log, l => l.EndsWith("started: keys.15"));
    Assert.Contains(log, l => l.EndsWith("done: keys.15 " + outcome));
  }

  [Fact]
  public void AppStoreFailedRestore() {
    Start<PaymentSupportIOS>("IPhonePlayer");
    Game.inst.platform.settings.Last().ToggleSetting();
    Engine.Run(4, 1);

    Assert.Contains("Payment  done: (noproduct) Purchases could not be restored.", log);
  }
}
