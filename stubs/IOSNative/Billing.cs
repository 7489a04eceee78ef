// DECLARATION ONLY (issue 6 fills it)
using System;
using System.Collections.Generic;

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
  public Action<IOSStoreResult> OnStoreKitInitComplete, OnRestoreComplete;
  public Action<IOSTransactionResult> OnTransactionComplete;
  public Action<IOSVerificationResult> OnVerificationComplete;
  public List<IOSProductTemplate> products = new List<IOSProductTemplate>();
  public void addProductId(string id) {}
  public void loadStore() {}
  public void buyProduct(string id) {}
  public void restorePurchases() {}
  public void verifyLastPurchase(string url) {}
}
