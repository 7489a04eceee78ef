/*
 * Routes purchases through static methods of the EgamePay Java class. Init stores the callbacks
 * and queues the SDK's init on the Android UI thread. BuyItem builds an order ID, then on the UI
 * thread calls pay with a map of the product's SKU and name and a new EGameListener. That listener
 * turns its success, failure and cancel callbacks into one OnBillingFinished call, which passes
 * the stored product and order to _onDone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PaymentSupportChinaTelecom : PaymentSupportChinaShared {

	private const string APP_ID = "YOUR_APP_ID";
	/// <summary>
	/// Keys for the pay parameter map; only the alias and description keys are added to it.
	/// </summary>
	private const string PAY_PARAMS_KEY_TOOLS_ALIAS ="toolsAlias"; 
	private const string PAY_PARAMS_KEY_TOOLS_DESC = "toolsDesc";
	private const string PAY_PARAMS_KEY_CP_PARAMS = "cpParams";
	private const string PAY_PARAMS_KEY_PRIORITY = "priority";
	private const string PAY_PARAMS_KEY_TOOLS_PRICE = "toolsPrice";

	private IAPDef _product;
	private string _order;
	/// <summary>
	/// Java class reference shared by the init call and every later pay call.
	/// </summary>
	private AndroidJavaClass _EGame;

	public override bool IsAvailable() {
		string imsi = GetIMSI(AndroidActivity.context);
		return imsi != null && (imsi.StartsWith("46003") || imsi.StartsWith("46005"));
	}
	
	public override bool HasPendingPurchases() {
		return false;
	}
	
	public override void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
		try {
			base.Init(onStart, onDone);
			DebugOnly.Format("ChinaTelecom init");
			_EGame = new AndroidJavaClass("cn.egame.terminal.paysdk.EgamePay");
			AndroidActivity.RunOnUIThread(() => {
				_EGame.CallStatic("init", AndroidActivity.context);	
			});
		} catch(Exception ex){
			DebugOnly.Format("ChinaTelecom init failed! {0}", ex);
		}
	}
	
	#region implemented abstract members of PaymentSupportChinaShared
	public override void RefreshProductList (Dictionary<string, IAPDef> orgitems, PaymentItemsUpdatedEvent onDone) {
		base.RefreshProductList (orgitems, (items) => {
			items["coinmultiplier.2"].sku = "5119589";
			items["coinmultiplier.3"].sku = "5119590";
			items["keys.15"].sku = "5119595";
			items["keys.70"].sku = "5119596";
			items["keys.140"].sku = "5119597";
			items["coins.10000"].sku = "5119591";
			items["coins.30000"].sku = "5119592";
			items["coins.70000"].sku = "5119593";
			items["coins.200000"].sku = "5119594";
			items["combo.1"].sku = "5119598";
			items["combo.2"].sku = "5119599";
			onDone(items);
		});
	}
	
	public override void BuyItem (IAPDef prod) {
		_product = prod;
		// For example, a profile id of 42 gives "CT_42_" followed by DateTime.Now in the current
		// culture's default format.
		_order = "CT_" + Game.inst.platform.backend.PlayerProfile.id + "_" + DateTime.Now;
		
		AndroidActivity.RunOnUIThread(() => {
            Dictionary<string, string> payParams = new Dictionary<string, string>();
            payParams.Add(PAY_PARAMS_KEY_TOOLS_ALIAS, prod.sku);
            payParams.Add(PAY_PARAMS_KEY_TOOLS_DESC, prod.name);
            EGameListener l = new EGameListener(this);
			// A new listener is made for each purchase; the dictionary is turned into a Java map
			// before it is passed.
			_EGame.CallStatic("pay", AndroidActivity.context, AndroidActivity.DictionaryToMap(payParams), l);                
			// Runs on the UI thread after pay returns, using the order ID that was set before the
			// lambda was queued.
			_onStart(this, _product, _order);
		});
	}
	
	public void OnBillingFinished(bool success) {
		_onDone(this, _product, _order, success ? null : "Purchase failed");
	}
	#endregion

}
/// <summary>
/// Proxy for the EgamePayListener Java interface; payFailed and payCancel both report failure, so
/// _onDone cannot tell a cancel from an error.
/// </summary>
public class EGameListener : AndroidJavaProxy {
	private PaymentSupportChinaTelecom _telecom;
	public EGameListener(PaymentSupportChinaTelecom telecom) : base("cn.egame.terminal.paysdk.EgamePayListener")  {
		_telecom = telecom;
	}
	
    public void paySuccess(AndroidJavaObject /* Map<String, String> */ stringStringMap) {
        DebugOnly.Log("ChinaTelecom - PaySuccess");
        _telecom.OnBillingFinished(true);
    }

    public void payFailed(AndroidJavaObject /* Map<String, String> */ stringStringMap, int i) {
        DebugOnly.Log("ChinaTelecom - PayFailed (" + i + ")");
        _telecom.OnBillingFinished(false);
    }
    
    public void payCancel(AndroidJavaObject /* Map<String, String> */ stringStringMap) {
        _telecom.OnBillingFinished(false);
    }
	
}
