// DECLARATION ONLY (issue 3 fills it): stand-in for the Adjust SDK.
using System.Collections.Generic;
using UnityEngine;

public class Adjust : MonoBehaviour {
  public com.adjust.sdk.AdjustUtil.LogLevel logLevel;
  public string appToken;
  public com.adjust.sdk.AdjustUtil.AdjustEnvironment environment;
  public bool eventBuffering;
  public static void appDidLaunch(string appToken, com.adjust.sdk.AdjustUtil.AdjustEnvironment environment, com.adjust.sdk.AdjustUtil.LogLevel logLevel, bool eventBuffering) { }
  public static void trackRevenue(double amountInCents, string eventToken, Dictionary<string, string> parameters) { }
}

namespace com.adjust.sdk {
  public class AdjustUtil {
    public enum LogLevel { Verbose, Info, Error }
    public enum AdjustEnvironment { Sandbox, Production }
  }
}
