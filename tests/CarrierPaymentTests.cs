/*
 * Checks the China carrier payment providers against the IMSI each test starts with: which
 * provider reports itself available, how a purchase ends when the carrier does or does not charge,
 * and the RMB prices and pay codes a refreshed catalog carries. Each test starts the game through
 * TestHost and then works with either the game's own PaymentManager or one built with a single
 * provider. It then buys or inspects an item, runs engine frames, and matches the printed log or
 * the GA queue.
 */
using System;
using GA;
using UnityEngine;
using Xunit;

// Reads what the run prints (the log callback is GA's once analytics connects)
public class CarrierPaymentTests : PrintedOutput {
  /// <summary>
  /// Builds a manager that holds only the given provider; Init comes after Add so that it covers
  /// that provider, and one frame passes before the caller reads or buys items.
  /// </summary>
  static PaymentManager Payments(Type provider) {
    PaymentManager payments = new PaymentManager();
    payments.Add((PaymentSupport)Activator.CreateInstance(provider));
    payments.Init();
    Engine.Frame(0.1f);
    return payments;
  }

  [Theory]
  [InlineData("460001234567890", true, false, false)]
  [InlineData("460031234567890", false, true, false)]
  [InlineData("460011234567890", false, false, true)]
  [InlineData(null, false, false, false)]
  public void EachCarrierIsAvailableForItsImsi(string imsi, bool mobile, bool telecom, bool unipay) {
    // In the null row no IMSI is set, and none of the three carriers may report itself available.
    TestHost.Start("Android", imsi);

    Assert.Equal(mobile, new PaymentSupportChinaMobile().IsAvailable());
    Assert.Equal(telecom, new PaymentSupportChinaTelecom().IsAvailable());
    Assert.Equal(unipay, new PaymentSupportChinaUniPay().IsAvailable());
  }

  [Fact]
  public void ChinaMobileOnAndroidEndsUnpaid() {
    TestHost.Start("Android", "460001234567890");
    Engine.Frame(0.1f);

    Game.inst.platform.payment.BuyItem(Game.inst.platform.payment.items["coins.10000"]);
    Engine.Run(0.3f, 0.1f);

    Assert.Contains("MM pay dialog: pay code 30000878109706 x1", _out.ToString());
    // The backreference requires the same payment id in the started line and the done line, so the
    // failure matched is this purchase's own.
    Assert.Matches(@"Payment (.+) started: coins.10000\n(?s:.*)Payment \1 done: coins.10000 Purchase failed", _out.ToString());
    Assert.Contains("GA_Purchase amount=1 currency=3 RMB event_id=appstore:failed:ChinaMobile:coins.10000", GA_Queue.queue);
  }

  [Theory]
  [InlineData(typeof(PaymentSupportChinaMobile), "460001234567890", true)]
  [InlineData(typeof(PaymentSupportChinaTelecom), "460031234567890", true)]
  [InlineData(typeof(PaymentSupportChinaTelecom), "460031234567890", false)]
  [InlineData(typeof(PaymentSupportChinaUniPay), "460011234567890", true)]
  [InlineData(typeof(PaymentSupportChinaUniPay), "460011234567890", false)]
  public void APurchaseEndsPaidOnlyWhenTheCarrierCharges(Type provider, string imsi, bool pays) {
    TestHost.Start(null, imsi);
    PaymentManager payments = Payments(provider);
    // Set after Payments has run its setup frame; the asserted outcome follows this flag, either
    // paid or Purchase failed.
    CarrierBilling.pays = pays;

    payments.BuyItem(payments.items["keys.15"]);
    Engine.Run(0.3f, 0.1f);

    Assert.Matches(@"Payment (.+) started: keys.15\n(?s:.*)Payment \1 done: keys.15 " + (pays ? "paid" : "Purchase failed"), _out.ToString());
  }

  [Theory]
  [InlineData(typeof(PaymentSupportChinaMobile), "460001234567890", "30000878109701")]
  [InlineData(typeof(PaymentSupportChinaTelecom), "460031234567890", "5119589")]
  [InlineData(typeof(PaymentSupportChinaUniPay), "460011234567890", "001")]
  public void RefreshSetsRmbPricesAndTheCarriersPayCodes(Type provider, string imsi, string payCode) {
    TestHost.Start(null, imsi);
    IAPDef item = Payments(provider).items["coinmultiplier.2"];

    // One tuple compares all five fields, so a failing row shows every value side by side.
    Assert.Equal(("4 RMB", 4f, "CNY", payCode, 2), (item.pricetag, item.realPrice, item.realCurrency, item.sku, item.iapMultiplier));
  }
}
