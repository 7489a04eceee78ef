/*
 * Fetches the current Unity player activity through JNI once and caches it. That activity is then
 * used to post runnables to the Android UI thread. DictionaryToMap copies a string dictionary into
 * a new Java HashMap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

internal static class AndroidActivity {
  static AndroidJavaObject _activity = null;

  public static AndroidJavaObject context {
    get {
      if (_activity == null) {
        // Attaches the calling thread to the JVM before the first Java lookup. Once the activity
        // is non-null, it is reused by every later call, including RunOnUIThread.
        int ignore = AndroidJNI.AttachCurrentThread();
        DebugOnly.Format("Attach thread {0}", ignore);
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        DebugOnly.Format("Player Class : {0}", up);
        _activity = up.GetStatic<AndroidJavaObject>("currentActivity");
        DebugOnly.Format("Activity : {0}", _activity);
      }
      return _activity;
    }
  }

  public static void RunOnUIThread(AndroidJavaRunnable a) {
    context.Call("runOnUiThread", a);
  }

  public static AndroidJavaObject DictionaryToMap(Dictionary<string, string> dictionary) {
      AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");

      // Looks up the raw put method ID once and calls it for each entry. An empty dictionary gives
      // an empty map.
      IntPtr putMethod = AndroidJNIHelper.GetMethodID(map.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
      var args = new object[2];

      foreach (var kvp in dictionary) {
          using (var key = new AndroidJavaObject("java.lang.String", kvp.Key))
          using (var value = new AndroidJavaObject("java.lang.String", kvp.Value)) {
              args[0] = key;
              args[1] = value;
              AndroidJNI.CallObjectMethod(map.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
          }
      }
      return map;
  }
}
