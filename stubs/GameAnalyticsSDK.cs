// DECLARATION ONLY (issue 3 fills it): stand-in for the GameAnalytics SDK.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GA {
  public static class API {
    public static class Debugging {
      public static bool SubmitErrors, SubmitErrorStackTrace, SubmitErrorSystemInfo;
      public static int MaxErrorCount;
      public static void HandleLog(string logString, string stackTrace, LogType type) { }
    }
    public static class GenericInfo {
      public static List<Hashtable> GetGenericInfo(string message) { return new List<Hashtable>(); }
    }
    public static class Design {
      public static void NewEvent(string eventName) { }
      public static void NewEvent(string eventName, float value) { }
    }
    public static class Business {
      public static void NewEvent(string eventName, string currency, int amount) { }
    }
  }
  public static class GA_Queue {
    public static void AddItem(Hashtable item, GA_Submit.CategoryType type, bool stack) { }
  }
  public static class GA_Submit {
    public enum CategoryType { GA_Event, GA_Purchase, GA_Error }
  }
  public static class SettingsGA {
    public static string Build;
    public static bool CustomUserID;
    public static void SetCustomUserID(string id) { }
  }
}
