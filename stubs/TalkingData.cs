// Stand-in for the TalkingData SDK: records and prints each event with its parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingData {
  public static readonly List<string> events = new List<string>();

  static TalkingData() {
    Engine.OnReset += () => events.Clear();
  }

  public static void OnStart(string appId, string channelId) {
    Console.WriteLine("TalkingData: start " + appId + " " + channelId);
  }

  public static void SetAccount(string accountId) {
    Console.WriteLine("TalkingData: account " + accountId);
  }

  /// <summary>
  /// Events are only recorded and printed here, while the real SDK sends them to TalkingData's
  /// servers.
  /// </summary>
  public static void OnEvent(string eventId, Hashtable parameters) {
    string text = eventId + " {" + string.Join(", ", parameters.Keys.Cast<string>().OrderBy(k => k).Select(k => k + "=" + parameters[k])) + "}";
    events.Add(text);
    Console.WriteLine("TalkingData <- " + text);
  }

  public static void OnEnd() {
    Console.WriteLine("TalkingData: end");
  }
}
