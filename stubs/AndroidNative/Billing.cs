// Stand-in for the Android native plugin's Google Play billing: answers on a later frame from
// StoreListing; the user cancels unless a test sets pays.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase {
  public string SKU, orderId;
}

public class GoogleProductTemplate {
  public string SKU, title, price, priceCurrencyCode, description;
}

public class GoogleInventory {
  public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
}

public class BillingResult {
  public bool isSuccess;
  public int response;
  public string message;
  public GooglePurchase purchase;
}

// The developer's listing in both stores: id|title|price|description
public static class StoreListing {
  public static readonly string[][] products = Array.ConvertAll(("coins.10000|10000 Coins|$0.99|A bag;" +
    "coins.30000|30000 Coins|$1.99|A sack;coins.70000|70000 Coins|$3.99|A chest;coins.200000|200000 Coins|$9.99|A vault;" +
    "keys.15|15 Keys|$0.99|A ring;keys.70|70 Keys|$3.99|A box;keys.140|140 Keys|$6.99|A crate;" +
    "coinmultiplier.2|Coin Doubler|$2.99|Coins x2;coinmultiplier.3|Coin Tripler|$4.99|Coins x3;" +
    "combo.1|Starter Pack|$1.99|Coins, keys;combo.2|Big Pack|$4.99|More of both").Split(';'), l => l.Split('|'));
}

public class AndroidInAppPurchaseManager {
  public static AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();
  public static Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
  public static bool pays;
  public GoogleInventory inventory = new GoogleInventory();
  List<string> _skus = new List<string>();
  Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

  static AndroidInAppPurchaseManager() {
    Engine.OnReset += () => {
      instance = new AndroidInAppPurchaseManager();
      ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
      pays = false;
    };
  }

  // Play's codes: 0 OK, 1 canceled, 8 not owned
  static void Answer(Action<BillingResult> action, int response, GooglePurchase purchase = null) {
    Engine.Later(() => action?.Invoke(new BillingResult { isSuccess = response == 0, response = response, purchase = purchase }));
  }

  public void addProduct(string sku) {
    _skus.Add(sku);
  }

  /// <summary>
  /// key is ignored and setup always succeeds, whereas the plugin uses the key to check purchase
  /// signatures.
  /// </summary>
  public void loadStore(string key) {
    Answer(ActionBillingSetupFinished, 0);
  }

  public void retrieveProducDetails() {
    // Play adds the app's title, from its package name
    string app = (string)Type.GetType("CurrentBuildTarget, Scripts").GetField("bundleId").GetValue(null);
    // Google Play appends the app's listed title, not a piece of its package name as here.
    app = app.Substring(app.LastIndexOf('.') + 1).ToUpper();
    foreach (string[] f in StoreListing.products)
      if (_skus.Contains(f[0]))
        inventory.products.Add(new GoogleProductTemplate { SKU = f[0], title = f[1] + " (" + app + ")", price = f[2], priceCurrencyCode = "USD", description = f[3] });
    Answer(ActionRetrieveProducsFinished, 0);
  }

  public void purchase(string sku) {
    GoogleProductTemplate p = inventory.products.Find(x => x.SKU == sku);
    Console.WriteLine("Google Play: buy {0} for {1}? {2}", p.title, p.price, pays ? "Buy" : "Cancel");
    GooglePurchase bought = new GooglePurchase { SKU = sku, orderId = pays ? "GPA." + Time.frameCount : null };
    if (pays) _owned[sku] = bought;
    Answer(ActionProductPurchased, pays ? 0 : 1, bought);
  }

  public void consume(string sku) {
    GooglePurchase bought;
    Answer(ActionProductConsumed, _owned.Remove(sku, out bought) ? 0 : 8, bought ?? new GooglePurchase { SKU = sku });
  }
}
