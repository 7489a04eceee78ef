/*
 * Drives purchases through the com.unicom.dcLoader.Utils Java SDK. Init does nothing unless the
 * subscriber ID passes IsAvailable; otherwise it stores the callbacks and, on the UI thread, gets
 * the Utils instance, initialises the SDK and creates the listener. BuyItem stores the product
 * and, on the UI thread, calls pay with its SKU, then builds the order ID and reports the start.
 * The listener's PayResult flag decides success for OnBillingFinished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class UniPayIAPListener : AndroidJavaProxy {
	/// <summary>
	/// Result flags that PayResult receives; only SUCCESS, SUCCESS_SMS and SUCCESS_3RDPAY count as
	/// success.
	/// </summary>
	public const int SUCCESS = 1;
	public const int FAILED = 2;
	public const int CANCEL = 3;
	public const int OTHERPAY = 6;
	public const int ALIPAY_WAP = 7;
	public const int SUCCESS_SMS = 9;
	public const int SUCCESS_3RDPAY = 15;
		
	private PaymentSupportChinaUniPay _payment;
	public UniPayIAPListener(PaymentSupportChinaUniPay up) : base("com.unicom.dcLoader.Utils$UnipayPayResultListener") {
		_payment = up;
	}

	public void PayResult(string code, int flag, string desc) {
		DebugOnly.Format("Payresult: {0} {1} {2}", code, flag, desc);
		// For example, flag 9 gives success and flag 3 gives failure; code and desc are only
		// logged.
		_payment.OnBillingFinished(flag == SUCCESS || flag == SUCCESS_SMS || flag == SUCCESS_3RDPAY);
	}
}

public class PaymentSupportChinaUniPay : PaymentSupportChinaShared
{
	private const string APP_KEY = "YOUR_APP_KEY";
	
	private UniPayIAPListener _listener;
	private AndroidJavaObject _utils;
	private IAPDef _product;
	private string _order;
	
	public override bool IsAvailable() {
		string imsi = GetIMSI(AndroidActivity.context);
		return imsi != null && (imsi.StartsWith("46001") || imsi.StartsWith("46006"));
	}	
	
	public override bool HasPendingPurchases() {
		return false;
	}
	
	public override void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
		try {
			// Here, unlike the other carriers, initialisation is skipped entirely when the
			// subscriber ID does not match.
			if(IsAvailable()) {
				base.Init(onStart, onDone);
				DebugOnly.Format("UniPay init");
				AndroidActivity.RunOnUIThread(initOnUiThread);
			}
		} catch {
			DebugOnly.Format("UniPay init failed!");
		}
	}
	
	#region implemented abstract members of PaymentSupportChinaShared
	public override void RefreshProductList (Dictionary<string, IAPDef> orgitems, PaymentItemsUpdatedEvent onDone) {
		base.RefreshProductList(orgitems, (items) => {
			items["coinmultiplier.2"].sku = "001";
			items["coinmultiplier.3"].sku = "002";
			items["coins.10000"].sku = "003";
			items["coins.30000"].sku = "004";
			items["coins.70000"].sku = "005";
			items["coins.200000"].sku = "006";
			items["keys.15"].sku = "007";
			items["keys.70"].sku = "008";
			items["keys.140"].sku = "009";
			items["combo.1"].sku = "010";
			items["combo.2"].sku = "011";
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
        _utils.Call("pay", AndroidActivity.context, _product.sku, _listener);  
        // The order ID is built after pay returns, from the profile id and the long time string:
        // for example "42_" followed by the time of day, with no date.
        _order = Game.inst.platform.backend.PlayerProfile.id + "_" + System.DateTime.Now.ToLongTimeString();
		_onStart(this, _product, _order);
	}
	
	private void initOnUiThread() {
		AndroidJavaClass utilsClass = new AndroidJavaClass("com.unicom.dcLoader.Utils");
		DebugOnly.Format("Utils class : {0}", utilsClass);
		_utils = utilsClass.CallStatic<AndroidJavaObject>("getInstances");
		DebugOnly.Format("Utils instances : {0}", _utils);
		_utils.Call("initSDK", AndroidActivity.context, 0);
		DebugOnly.Format("Done");
		
		// The listener is created only after the SDK init, so _listener is set only once this
		// whole method has run.
		_listener = new UniPayIAPListener(this);
		DebugOnly.Format("Listener instance : {0}", _listener);
	}
}
