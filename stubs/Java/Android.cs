// Stand-ins for the Java side of the phone that the Unity bridge reaches by Java name: the
// player's activity (runOnUiThread runs on the next frame), its phone service (the SIM's IMSI
// from ANDROID_IMSI) and java.util.HashMap; java.lang.String is the .NET string.
using System;
using UnityEngine;

namespace com.unity3d.player {
  public class UnityPlayer {
    public static android.app.Activity currentActivity = new android.app.Activity();
  }
}

namespace android.app {
  public class Activity {
    public void runOnUiThread(AndroidJavaRunnable r) { Engine.Later(() => r()); }
    public object getSystemService(string name) { return name == "phone" ? new android.telephony.TelephonyManager() : null; }
  }
}

namespace android.telephony {
  public class TelephonyManager {
    public string getSubscriberId() { return Environment.GetEnvironmentVariable("ANDROID_IMSI"); }
  }
}

namespace java.util {
  public class HashMap : System.Collections.Generic.Dictionary<object, object> {
    public object put(object key, object value) { object old = get(key); this[key] = value; return old; }
    public object get(object key) { object v; TryGetValue(key, out v); return v; }
  }
}
