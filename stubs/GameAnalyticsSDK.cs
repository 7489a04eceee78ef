// Stand-in for the GameAnalytics SDK: GA_Queue keeps and prints each design, business and error item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GA {
  public static class API {
    public static class Debugging {
      public static bool SubmitErrors, SubmitErrorStackTrace, SubmitErrorSystemInfo;
      public static int MaxErrorCount;
      internal static int errorCount;

      public static void HandleLog(string logString, string stackTrace, LogType type) {
        // stackTrace is dropped even when SubmitErrorStackTrace is set, unlike the SDK, which adds
        // the trace to error events.
        if (!SubmitErrors || errorCount >= MaxErrorCount || type == LogType.Log || type == LogType.Warning) return;
        errorCount++;
        GA_Queue.AddItem(new Hashtable { { "message", type + ": " + logString } }, GA_Submit.CategoryType.GA_Error, false);
      }
    }

    public static class GenericInfo {
      public static List<Hashtable> GetGenericInfo(string message) {
        string info = "device " + SystemInfo.deviceUniqueIdentifier + ", " + Environment.OSVersion + ", " + Environment.ProcessorCount + " cpus";
        return new List<Hashtable> { new Hashtable { { "message", message + info } } };
      }
    }

    public static class Design {
      public static void NewEvent(string eventName) {
        GA_Queue.AddItem(new Hashtable { { "event_id", eventName } }, GA_Submit.CategoryType.GA_Event, false);
      }

      public static void NewEvent(string eventName, float value) {
        GA_Queue.AddItem(new Hashtable { { "event_id", eventName }, { "value", value } }, GA_Submit.CategoryType.GA_Event, false);
      }
    }

    public static class Business {
      public static void NewEvent(string eventName, string currency, int amount) {
        GA_Queue.AddItem(new Hashtable { { "event_id", eventName }, { "currency", currency }, { "amount", amount } }, GA_Submit.CategoryType.GA_Purchase, false);
      }
    }
  }

  public static class GA_Queue {
    public static readonly List<string> queue = new List<string>();

    static GA_Queue() {
      Engine.OnReset += () => { queue.Clear(); API.Debugging.errorCount = 0; };
    }

    /// <summary>
    /// Items are only kept and printed, whereas the SDK's queue sends them to GameAnalytics.
    /// </summary>
    public static void AddItem(Hashtable item, GA_Submit.CategoryType type, bool stack) {
      string text = type + " " + string.Join(" ", item.Keys.Cast<string>().OrderBy(k => k).Select(k => k + "=" + item[k]));
      queue.Add(text);
      Console.WriteLine("GameAnalytics <- " + text);
    }
  }

  public static class GA_Submit {
    public enum CategoryType { GA_Event, GA_Purchase, GA_Error }
  }

  public static class SettingsGA {
    public static string Build;
    public static bool CustomUserID;

    public static void SetCustomUserID(string id) {
      Console.WriteLine("GameAnalytics: build " + Build + ", user " + id);
    }
  }
}
