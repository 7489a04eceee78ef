// Stand-ins for the China carriers' billing SDKs (China Mobile MM, China Telecom EgamePay, UniPay):
// each shows its pay dialog and answers its listener on a later frame, unpaid unless a test set pays.
using System;
using UnityEngine;

public static class CarrierBilling {
  // the user confirms and the carrier charges: only a test sets it
  public static bool pays;

  static CarrierBilling() {
    Engine.OnReset += () => pays = false;
  }

  internal static void Answer(string sdk, string dialog, Action paid, Action unpaid) {
    Console.WriteLine(sdk + " pay dialog: " + dialog);
    Engine.Later(() => {
      Console.WriteLine(sdk + ": " + (pays ? "paid" : "not paid"));
      (pays ? paid : unpaid)();
    });
  }
}

namespace mm.purchasesdk {
  public class Purchase {
    string appId;

    public static Purchase getInstance() { return new Purchase(); }
    public void setAppInfo(string appId, string appKey) { this.appId = appId; }

    public void init(object context, AndroidJavaProxy listener) {
      Console.WriteLine("MM: init " + appId);
      Engine.Later(() => listener.Invoke("onInitFinish", 0));
    }

    public string order(object context, string payCode, int count, string userData, bool again, AndroidJavaProxy listener) {
      java.util.HashMap result = new java.util.HashMap();
      result.put("Paycode", payCode);
      CarrierBilling.Answer("MM", "pay code " + payCode + " x" + count,
        () => listener.Invoke("onBillingFinish", 102, result), () => listener.Invoke("onBillingFinish", -1, result));
      return "MM" + Time.frameCount;
    }
  }
}

namespace cn.egame.terminal.paysdk {
  public class EgamePay {
    public static void init(object context) { Console.WriteLine("EgamePay: init"); }

    public static void pay(object context, java.util.HashMap payParams, AndroidJavaProxy listener) {
      CarrierBilling.Answer("EgamePay", payParams.get("toolsDesc") + ", tool " + payParams.get("toolsAlias"),
        () => listener.Invoke("paySuccess", payParams), () => listener.Invoke("payFailed", payParams, -1));
    }
  }
}

namespace com.unicom.dcLoader {
  public class Utils {
    public static Utils getInstances() { return new Utils(); }
    public void initSDK(object context, int mode) { Console.WriteLine("UniPay: init"); }

    public void pay(object context, string payCode, AndroidJavaProxy listener) {
      CarrierBilling.Answer("UniPay", "pay code " + payCode,
        () => listener.Invoke("PayResult", payCode, 1, "paid"), () => listener.Invoke("PayResult", payCode, 2, "not paid"));
    }
  }
}
