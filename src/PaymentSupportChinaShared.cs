/*
 * Base class for the carrier payment back ends. It keeps the start and completion callbacks that
 * Init sets, fills fixed yuan prices into the product dictionary, and reads the device subscriber
 * ID so each subclass can decide whether it is available. Subclasses call base.RefreshProductList
 * with a callback that adds their SKUs, so prices are always set before SKUs.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PaymentSupportChinaShared : PaymentSupport {

	protected PaymentCompletedEvent _onDone;
	protected PaymentInitiatedEvent _onStart;
	
	public abstract bool IsAvailable();
	public abstract bool HasPendingPurchases();
	public abstract void BuyItem(IAPDef prod);

	public virtual void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone) {
		_onDone = onDone;
		_onStart = onStart;
	}
	
	public virtual void RefreshProductList(Dictionary<string, IAPDef> items, PaymentItemsUpdatedEvent onDone) {
		// Each of these keys must already be in the dictionary; a missing one makes the indexer
		// throw before onDone runs.
		items["coins.10000"].SetRealPrice("3 RMB", 3f, "CNY");
		items["coins.30000"].SetRealPrice("6 RMB", 6f, "CNY");
		items["coins.70000"].SetRealPrice("11 RMB", 11f, "CNY");
		items["coins.200000"].SetRealPrice("25 RMB", 25f, "CNY");
		items["keys.15"].SetRealPrice("3 RMB", 3f, "CNY");
		items["keys.70"].SetRealPrice("6 RMB", 6f, "CNY");
		items["keys.140"].SetRealPrice("11 RMB", 11f, "CNY");
		items["coinmultiplier.2"].SetRealPrice("4 RMB", 4f, "CNY");
		items["coinmultiplier.3"].SetRealPrice("12 RMB", 12f, "CNY");
		items["combo.1"].SetRealPrice("5 RMB", 5f, "CNY");
		items["combo.2"].SetRealPrice("10 RMB", 10f, "CNY");
		onDone(items);
	}
	
	public void RestorePurchases() {
	}
	
	public string GetIMSI(AndroidJavaObject activity) { 
		if(activity != null) {
			AndroidJavaObject phone = activity.Call<AndroidJavaObject>("getSystemService", "phone"); 
			if(phone != null) {
				// Calls getSubscriberId on the phone system service; the result is passed through
				// unchanged.
				return phone.Call<string>("getSubscriberId"); 
			}
		}
		return "0"; 
	} 
}
