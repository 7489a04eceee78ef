/*
 * Connects the shared China payment flow to the mm.purchasesdk Java SDK through Unity's Android
 * bridge. Init stores the callbacks, then on the Android UI thread creates the listener proxy,
 * gets the Purchase singleton, sets the app info and calls init. BuyItem stores the product and
 * places an order on the UI thread. The SDK reports the outcome to the listener, which maps the
 * return code to success or failure and calls OnBillingFinished. Only one purchase is tracked at a
 * time, because _product and _order are single fields that each new purchase overwrites.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Proxy for the mm.purchasesdk.OnPurchaseListener Java interface: the SDK calls the C# methods
/// whose names match the interface methods, and every callback except the billing result only logs.
/// </summary>
class ChinaMobileIAPListener : AndroidJavaProxy {

	/// <summary>
	/// Return codes that count as a successful purchase; any other code is reported as a failure.
	/// </summary>
	public const int ORDER_OK = 102;
	public const int AUTH_OK = 104;
	
	private PaymentSupportChinaMobile _payment;
	public ChinaMobileIAPListener(PaymentSupportChinaMobile cm) : base("mm.purchasesdk.OnPurchaseListener") {
		_payment = cm;
	}
	
	public void onAfterApply() {
		DebugOnly.Log("CM.onAfterApply");
	}
	
	public void onAfterDownload() {
		DebugOnly.Log("CM.onAfterDownload");
	}
	
	public void onBeforeApply() {
		DebugOnly.Log("CM.onBeforeApply");
	}
	
	public void onBeforeDownload() {
		DebugOnly.Log("CM.onBeforeDownload");
	}
	
	public void onInitFinish(int code) {
		DebugOnly.Format("CM.onInitFinish:{0}", code);
	}
	
	private void onBillingFinish(int returnCode, AndroidJavaObject obj) {
		// Reads the Paycode entry by calling the result object's get method; the value is used
		// only for logging.
		string payCode = obj.Call<string>("get", "Paycode");
		DebugOnly.Format("ChinaMobile:Billing finished with Error code {0} and Pay code {1} ", returnCode, payCode);
		// For example, code 102 or 104 gives true, and any other code gives false.
		_payment.OnBillingFinished(returnCode == ORDER_OK || returnCode == AUTH_OK);
	}
	
	public void onUnsubscribeFinish(int code) {
		DebugOnly.Format("CM.onSubscribeFinish:{0}", code);
	}
}

public class PaymentSupportChinaMobile : PaymentSupportChinaShared {
	private const string APP_ID = "YOUR_APP_ID";
	private const string APP_KEY = "YOUR_APP_KEY";
	
	private AndroidJavaObject _purchase;
	private string _order;
	private IAPDef _product;
	private ChinaMobileIAPListener _listener;
	
	/// <summary>
	/// GetIMSI returns "0" when there is no activity or phone service, and "0" matches none of
	/// these prefixes.
	/// </summary>
	public override bool IsAvailable() {
		string imsi = GetIMSI(AndroidActivity.context);
		return imsi != null && (imsi.StartsWith("46000") || imsi.StartsWith("46002") || imsi.StartsWith("46007"));
	}
	
	public override bool HasPendingPurchases() {
		return false;
	}
	
	public override void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
		try {
			base.Init(onStart, onDone);
			DebugOnly.Format("ChinaMobile init");
			AndroidActivity.RunOnUIThread(initOnUiThread);
		} catch {
			DebugOnly.Format("ChinaMobile init failed!");
		}
	}
	
	#region implemented abstract members of PaymentSupportChinaShared
	public override void RefreshProductList (Dictionary<string, IAPDef> orgitems, PaymentItemsUpdatedEvent onDone) {
		base.RefreshProductList(orgitems, (items) => {
			items["coinmultiplier.2"].sku = "30000878109701";
			items["coinmultiplier.3"].sku = "30000878109702";
			items["keys.15"].sku = "30000878109703";
			items["keys.70"].sku = "30000878109704";
			items["keys.140"].sku = "30000878109705";
			items["coins.10000"].sku = "30000878109706";
			items["coins.30000"].sku = "30000878109707";
			items["coins.70000"].sku = "30000878109708";
			items["coins.200000"].sku = "30000878109709";
			items["combo.1"].sku = "30000878109710";
			items["combo.2"].sku = "30000878109711";
			onDone(items);
		});
	}
	
	public override void BuyItem (IAPDef prod) {
		_product = prod;
		AndroidActivity.RunOnUIThread(orderOnUiThread);
	}
	
	public void OnBillingFinished(bool success) {
		_onDone(this, _product, _order, success ? null : "Purchase failed");
	}
	#endregion

	private void orderOnUiThread() {
		DebugOnly.Format("Will order {0}/{1}", _product.id, _product.sku);
		// Needs _purchase and _listener, which initOnUiThread sets; the string that order returns
		// becomes _order and is passed to _onStart.
		_order = _purchase.Call<string>("order", AndroidActivity.context, _product.sku, 1, "helloworld", false, _listener);
		_onStart(this, _product, _order);
		DebugOnly.Format("Purchase.order returned {0}", _order);
	}
	
	private void initOnUiThread() {
		_listener = new ChinaMobileIAPListener(this);
		DebugOnly.Format("Listener instance : {0}", _listener);

		AndroidJavaClass purchaseClass = new AndroidJavaClass("mm.purchasesdk.Purchase");
		DebugOnly.Format("Purchase class : {0}", purchaseClass);
		_purchase = purchaseClass.CallStatic<AndroidJavaObject>("getInstance");
		DebugOnly.Format("Purchase instance : {0}", _purchase);
		_purchase.Call("setAppInfo", APP_ID, APP_KEY);
		_purchase.Call("init", AndroidActivity.context, _listener);
		DebugOnly.Format("Done");
	}
}
