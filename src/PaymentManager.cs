/*
 * Keeps the products on sale and the payment providers. Init starts each provider that says it is
 * available and lets it swap in a product table with store prices. BuyItem goes to the first
 * available provider in the order they were added. The providers' start and finish callbacks are
 * logged and passed on to analytics. Providers have to be added before Init, which only starts
 * those already in the list.
 */
using System.Collections.Generic;

public class PaymentManager {
  private List<PaymentSupport> _providers = new List<PaymentSupport>();
  private Dictionary<string, IAPDef> _items = new Dictionary<string, IAPDef>();

  public PaymentManager() {
    // Keyed by id, so a repeated id would keep the later definition.
    foreach (IAPDef p in Catalogue())
      _items[p.id] = p;
  }

  // The products on sale; each provider sets their prices and store ids
  private static IAPDef[] Catalogue() {
    return new IAPDef[] {
      new IAPDef { id = "coins.10000", name = "10000 coins" },
      new IAPDef { id = "coins.30000", name = "30000 coins" },
      new IAPDef { id = "coins.70000", name = "70000 coins" },
      new IAPDef { id = "coins.200000", name = "200000 coins" },
      new IAPDef { id = "keys.15", name = "15 keys" },
      new IAPDef { id = "keys.70", name = "70 keys" },
      new IAPDef { id = "keys.140", name = "140 keys" },
      new IAPDef { id = "coinmultiplier.2", name = "Coin doubler", iapMultiplier = 2 },
      new IAPDef { id = "coinmultiplier.3", name = "Coin tripler", iapMultiplier = 3 },
      new IAPDef { id = "combo.1", name = "Starter pack" },
      new IAPDef { id = "combo.2", name = "Big pack" },
    };
  }

  public Dictionary<string, IAPDef> items {
    get {
      return _items;
    }
  }

  public void Add(PaymentSupport provider) {
    _providers.Add(provider);
  }

  public void Init() {
    foreach (PaymentSupport p in _providers) {
      if (p.IsAvailable()) {
        p.Init(OnPaymentStarted, OnPaymentDone);
        // Each available provider may replace the whole table, so when several are available, the
        // table handed back last wins.
        p.RefreshProductList(_items, (updated) => { _items = updated; });
      }
    }
  }

  public void BuyItem(IAPDef item) {
    foreach (PaymentSupport p in _providers) {
      if (p.IsAvailable()) {
        p.BuyItem(item);
        return;
      }
    }
    // Reached only when no provider is available. Nothing is bought, and the caller gets no
    // answer.
    DebugOnly.Format("No payment available for {0}", item.id);
  }

  public void RestorePurchases() {
    // Unlike BuyItem, this asks every provider, whether it says it is available or not.
    foreach (PaymentSupport p in _providers)
      p.RestorePurchases();
  }

  private static string MethodName(PaymentSupport source) {
    // Strips the word from the class name; a class named PaymentSupportIOS would give "IOS".
    return source.GetType().Name.Replace("PaymentSupport", "");
  }

  private void OnPaymentStarted(PaymentSupport source, IAPDef item, string order) {
    DebugOnly.Format("Payment {0} started: {1}", order, item.id);
    Game.inst.platform.analytics.NewIAPInitiated(item, order, MethodName(source));
  }

  private void OnPaymentDone(PaymentSupport source, IAPDef item, string order, string error) {
    // item may be null when a provider reports no product. A null error means paid; otherwise
    // error is looked up as a Localization id.
    DebugOnly.Format("Payment {0} done: {1} {2}", order, item != null ? item.id : "(noproduct)", error == null ? "paid" : Localization.Format(error));
    // Success is passed on as error == null, the same rule the log line above uses.
    Game.inst.platform.analytics.NewIAPCompleted(item, order, MethodName(source), error == null);
  }
}
