// DECLARATION ONLY (issue 6 fills it)
using System;
using System.Collections.Generic;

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

public class AndroidInAppPurchaseManager {
  public static AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();
  public static Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
  public GoogleInventory inventory = new GoogleInventory();
  public void addProduct(string sku) {}
  public void loadStore(string key) {}
  public void retrieveProducDetails() {}
  public void purchase(string sku) {}
  public void consume(string sku) {}
}
