// Stand-in for the Adjust SDK: records and prints the launch, each event and each revenue.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Adjust : MonoBehaviour {
  public static readonly List<string> tracked = new List<string>();
  public com.adjust.sdk.AdjustUtil.LogLevel logLevel;
  public string appToken;
  public com.adjust.sdk.AdjustUtil.AdjustEnvironment environment;
  public bool eventBuffering;

  static Adjust() {
    Engine.OnReset += () => tracked.Clear();
  }

  static void Track(string text) {
    tracked.Add(text);
    Console.WriteLine("Adjust <- " + text);
  }

  /// <summary>
  /// logLevel and eventBuffering are ignored here, whereas the Adjust SDK applies them to its
  /// logging and event sending.
  /// </summary>
  public static void appDidLaunch(string appToken, com.adjust.sdk.AdjustUtil.AdjustEnvironment environment, com.adjust.sdk.AdjustUtil.LogLevel logLevel, bool eventBuffering) {
    Track("launch " + appToken + " " + environment);
  }

  public static void trackEvent(string eventToken) {
    Track("event " + eventToken);
  }

  public static void trackRevenue(double amountInCents, string eventToken, Dictionary<string, string> parameters) {
    Track("revenue " + eventToken + " " + amountInCents);
  }
}

namespace com.adjust.sdk {
  public class AdjustUtil {
    public enum LogLevel { Verbose, Info, Error }
    public enum AdjustEnvironment { Sandbox, Production }
  }
}
