/*
 * Connects the Android in-app billing manager to PaymentSupport. RefreshProductList registers
 * product IDs and loads the store. On setup and retrieval success, it rewrites the caller's IAPDef
 * entries from store data and keeps them in _items, which Init's purchase and consume handlers
 * later index by SKU. BuyItem marks an id pending, and CallOnDone clears it before reporting, so
 * HasPendingPurchases reflects purchases still awaiting a callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class PaymentSupportGoogle : PaymentSupport {
  private PaymentInitiatedEvent _onStart;
  private PaymentCompletedEvent _onDone;
  private Dictionary<string, IAPDef> _items;
  private bool      _isInited;
  private string KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
  /// <summary>
  /// Holds IAPDef ids from BuyItem until CallOnDone. Because it is a set, buying the same id twice
  /// leaves one entry, which the first completion removes.
  /// </summary>
  private HashSet<string>   _pendingPurchases = new HashSet<string>();

  public PaymentSupportGoogle() {
  }

  /// <summary>
  /// Handlers are appended with +=, so each call to Init adds another pair. They read _items at
  /// event time, which is only filled by a successful RefreshProductList.
  /// </summary>
  public void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
    _onStart = onStart;
    _onDone = onDone;

// After a successful purchase event, the purchase will not be considered fully processed unless either the consume or acknowledge method is called.
// If it is not, the in-app billing service will give the user a 3 day refund period; after the refund period passes, if the purchase is not processed,
// the purchase will be automatically consumed so that the user can make additional purchases
    AndroidInAppPurchaseManager.ActionProductPurchased += (obj) => {
      DebugOnly.Format("Google IAP purchased: {0} {1}", obj.isSuccess, obj.response.ToString());
      IAPDef prod = _items[obj.purchase.SKU];
      if (obj.isSuccess) {
				// After reporting the start, the SKU is consumed and completion waits for the
				// consumed handler. When iapMultiplier is above 1, it finishes at once without
				// consuming.
				_onStart(this, prod, obj.purchase.orderId);
        // prevent auto-refund by consuming the product; acknowledge is not really supported yet
        if (prod.iapMultiplier <= 1)
          AndroidInAppPurchaseManager.instance.consume(obj.purchase.SKU);
        else
          CallOnDone(this, prod, obj.purchase.orderId, null);
      } else {
        // A failed purchase skips _onStart and reports only the failure key.
        CallOnDone(this, prod, obj.purchase.orderId, "SHOP.Transaction_Failed");
      }
    };

// consume occurs after
    AndroidInAppPurchaseManager.ActionProductConsumed += (obj) => {
      DebugOnly.Format("Google IAP consumed: {0} {1}", obj.isSuccess, obj.response.ToString());
      // Completion for consumed items arrives here. Success passes a null error, and failure
      // passes the same key as a failed purchase.
      IAPDef prod = _items[obj.purchase.SKU];
      if (obj.isSuccess) {
        CallOnDone(this, prod, obj.purchase.orderId, null);
      } else {
        CallOnDone(this, prod, obj.purchase.orderId, "SHOP.Transaction_Failed");
      }
    };
  }

  private void CallOnDone(PaymentSupport source, IAPDef prod, string orderId, string error) {
     // The id is removed before notifying, so inside _onDone this item no longer counts as
     // pending.
     _pendingPurchases.Remove(prod.id);
    _onDone(source, prod, orderId, error);
  }

  public bool IsAvailable() {
    return true;
  }

  public bool HasPendingPurchases() {
    return _pendingPurchases.Count > 0;
  }

  public void RefreshProductList(Dictionary<string, IAPDef> orgitems, PaymentItemsUpdatedEvent onDone) {
    // Both callbacks are assigned with =, replacing earlier ones. Each resets itself to a no-op
    // after firing, so a later store event cannot rerun this refresh.
    AndroidInAppPurchaseManager.ActionBillingSetupFinished = (result_init) => {
      DebugOnly.Format("Google IAP init: {0} {1}", result_init.isSuccess, result_init.response.ToString());

      if (result_init.isSuccess) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = (result_retrieve) => {
          DebugOnly.Format("Products retrieved: {0} - {1} {2} {3}", result_retrieve.isSuccess, AndroidInAppPurchaseManager.instance.inventory.products.Count, result_retrieve.response.ToString(), result_retrieve.message);

          if (result_retrieve.isSuccess) {
            // Store products update matching orgitems entries in place, or add new ones. Local
            // costs are zeroed, and id and sku both take the SKU. Entries the store did not return
            // stay unchanged.
            foreach(GoogleProductTemplate gp in AndroidInAppPurchaseManager.instance.inventory.products) {
              IAPDef prod;
              if (!orgitems.TryGetValue(gp.SKU, out prod)) {
                prod = new IAPDef();
                orgitems[gp.SKU] = prod;
              }

              prod.costFirst = 0;
              prod.costOther = 0;
              prod.id = gp.SKU;
              prod.sku = gp.SKU;
              prod.name = Localization.Format(gp.title);
              // Strips the seven-character suffix, so "Coins (SOAK)" becomes "Coins".
              if (prod.name.EndsWith(" (SOAK)"))
                prod.name = prod.name.Substring(0, prod.name.Length - 7);

              prod.pricetag = gp.price;
              prod.realCurrency = gp.priceCurrencyCode;

              prod.description = Localization.Format(gp.description);
            }
            _items = orgitems;
            onDone(_items);
          } else {
            // On either failure, onDone gets a new empty dictionary and _items keeps its previous
            // value.
            onDone(new Dictionary<string, IAPDef>());
          }
          AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = (a) => {};
        };
        AndroidInAppPurchaseManager.instance.retrieveProducDetails();
      } else {
        onDone(new Dictionary<string, IAPDef>());
      }
      AndroidInAppPurchaseManager.ActionBillingSetupFinished = (a) => {};
    };

    DebugOnly.Format("Google Products Add!");
    // Registers every current id before loadStore; the setup callback above fires once loading
    // finishes.
    foreach (IAPDef p in orgitems.Values) {
      DebugOnly.Format("Adding product {0}", p.id);
      AndroidInAppPurchaseManager.instance.addProduct(p.id);
    }

    DebugOnly.Format("Google Store Load!");
    AndroidInAppPurchaseManager.instance.loadStore(KEY);
  }

  public void RestorePurchases() {
  }

  /// <summary>
  /// The id stays pending until a purchased or consumed callback passes it to CallOnDone.
  /// </summary>
  public void BuyItem(IAPDef p) {
    _pendingPurchases.Add(p.id);
    AndroidInAppPurchaseManager.instance.purchase(p.id);
  }
}
