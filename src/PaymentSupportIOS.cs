/*
 * Connects the iOS in-app purchase manager to PaymentSupport, with receipt verification between
 * purchase and completion. A successful transaction reports its start, stores the item under its
 * receipt and requests verification. The verification handler removes that entry and reports
 * success when the status is 0. RefreshProductList fills the caller's IAPDef entries from store
 * products and keeps them in _items, which the transaction handler indexes by product identifier.
 */
using UnityEngine;
using System.Collections.Generic;


public class PaymentSupportIOS : PaymentSupport {
  private PaymentInitiatedEvent _onStart;
  private PaymentCompletedEvent _onDone;
  private Dictionary<string, IAPDef> _items;
  /// <summary>
  /// Keyed by receipt, so it counts transactions awaiting verification. BuyItem adds nothing here.
  /// </summary>
  private Dictionary<string, IAPDef> _pendingPurchases = new Dictionary<string, IAPDef>();

  public PaymentSupportIOS() {
  }

  public void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
    _onStart = onStart;
    _onDone = onDone;

    IOSInAppPurchaseManager.instance.OnTransactionComplete = (response) => {
      IAPDef item = _items[response.productIdentifier];
      if (response.error == null) {
        // win transaction only if we can verify it
        _onStart(this, item, response.receipt);
        _pendingPurchases[response.receipt] = item;
        IOSInAppPurchaseManager.instance.verifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
      } else {
        // we received an error from Apple
        _onDone(this, item, response.receipt, "SHOP.Transaction_Failed");
      }
    };
    // Only a failed restore is reported, with a null item and order. A successful restore produces
    // no callback from this handler.
    IOSInAppPurchaseManager.instance.OnRestoreComplete = (res) => {
      if (res.IsFailed) {
        // responded with an error - can't verify purchases
        _onDone(this, null, null, "SHOP.Restore_Failed");
      }
    };
    IOSInAppPurchaseManager.instance.OnVerificationComplete = (response) => {
      IAPDef item = _pendingPurchases[response.receipt];
      _pendingPurchases.Remove(response.receipt);
      // Any status other than 0 reports the failure key for the same item.
      if (response.status == 0) {
        _onDone(this, item, response.receipt, null);
      } else {
        _onDone(this, item, response.receipt, "SHOP.Transaction_Failed");
      }
    };
  }

  public bool IsAvailable() {
    return true;
  }

  public bool HasPendingPurchases() {
    return _pendingPurchases.Count > 0;
  }

  public void RefreshProductList(Dictionary<string, IAPDef> items, PaymentItemsUpdatedEvent onDone) {
    foreach (IAPDef item in items.Values) {
      IOSInAppPurchaseManager.instance.addProductId(item.id);
    }

    // The callback replaces any previous one and resets to a no-op before onDone, so only the
    // first store init after this call updates the items.
    IOSInAppPurchaseManager.instance.OnStoreKitInitComplete = (res) => {
      DebugOnly.Format("IOS Store Initialized - updating {0} products", IOSInAppPurchaseManager.instance.products.Count);

      foreach (IOSProductTemplate p in IOSInAppPurchaseManager.instance.products) {
        IAPDef prod;

        if (!items.TryGetValue(p.id, out prod)) {
          prod = new IAPDef();
          items[p.id] = prod;
        }
        // Here sku is not set and no name suffix is stripped. Entries absent from the store list
        // keep their old values.
        prod.costFirst = 0;
        prod.costOther = 0;
        prod.id = p.id;
        prod.name = Localization.Format(p.title);

        prod.pricetag = p.localizedPrice;
        prod.realCurrency = p.currencyCode;

        prod.description = Localization.Format(p.description);
      }
      _items = items;
      IOSInAppPurchaseManager.instance.OnStoreKitInitComplete = (a) => {};
      onDone(_items);
    };
    IOSInAppPurchaseManager.instance.loadStore();
  }

  public void RestorePurchases() {
      IOSInAppPurchaseManager.instance.restorePurchases();
  }

  public void BuyItem(IAPDef p) {
    IOSInAppPurchaseManager.instance.buyProduct(p.id);
  }
}
