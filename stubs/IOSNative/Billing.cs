// Stand-in for the iOS native plugin's App Store payments: answers on a later frame from
// StoreListing; the user cancels unless a test sets pays (forgedReceipt: the store did not
// issue the receipt). The receipt check is answered here; no URL is called.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSProductTemplate {
  public string id, title, description, localizedPrice, currencyCode;
}

public class IOSStoreResult {
  public bool IsFailed;
}

public class IOSTransactionResult {
  public string productIdentifier, receipt, error;
}

public class IOSVerificationResult {
  public string receipt;
  public int status;
}

public class IOSInAppPurchaseManager {
  public static IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();
  public static bool pays, forgedReceipt;
  public Action<IOSStoreResult> OnStoreKitInitComplete, OnRestoreComplete;
  public Action<IOSTransactionResult> OnTransactionComplete;
  public Action<IOSVerificationResult> OnVerificationComplete;
  public List<IOSProductTemplate> products = new List<IOSProductTemplate>();
  List<string> _ids = new List<string>(), _issued = new List<string>();
  string _lastReceipt;

  static IOSInAppPurchaseManager() {
    Engine.OnReset += () => {
      instance = new IOSInAppPurchaseManager();
      pays = forgedReceipt = false;
    };
  }

  public void addProductId(string id) {
    _ids.Add(id);
  }

  public void loadStore() {
    Engine.Later(() => {
      foreach (string[] f in StoreListing.products)
        if (_ids.Contains(f[0]))
          products.Add(new IOSProductTemplate { id = f[0], title = f[1], localizedPrice = f[2], currencyCode = "USD", description = f[3] });
      OnStoreKitInitComplete?.Invoke(new IOSStoreResult());
    });
  }

  public void buyProduct(string id) {
    Engine.Later(() => {
      IOSProductTemplate p = products.Find(x => x.id == id);
      Console.WriteLine("App Store: buy {0} for {1}? {2}", p.title, p.localizedPrice, pays ? "Buy" : "Cancel");
      string receipt = pays ? _lastReceipt = "receipt-" + id + "-" + Time.frameCount : null;
      if (pays && !forgedReceipt) _issued.Add(receipt);
      OnTransactionComplete?.Invoke(new IOSTransactionResult { productIdentifier = id, receipt = receipt, error = pays ? null : "Canceled" });
    });
  }

  /// <summary>
  /// Only OnRestoreComplete fires, and it reports failure when no receipt was issued. StoreKit
  /// instead replays each restored transaction to the transaction observer, and finishes restoring
  /// without error even when there is nothing to restore.
  /// </summary>
  public void restorePurchases() {
    Engine.Later(() => {
      Console.WriteLine("App Store: restore purchases? {0}", _issued.Count > 0 ? "Restored" : "Nothing to restore");
      OnRestoreComplete?.Invoke(new IOSStoreResult { IsFailed = _issued.Count == 0 });
    });
  }

  // App Store codes: 0 valid, 21003 not authenticated
  public void verifyLastPurchase(string url) {
    string receipt = _lastReceipt;
    Engine.Later(() => {
      int status = _issued.Contains(receipt) ? 0 : 21003;
      Console.WriteLine("App Store receipt check (not sent to {0}): {1} status {2}", url, receipt, status);
      OnVerificationComplete?.Invoke(new IOSVerificationResult { receipt = receipt, status = status });
    });
  }
}
