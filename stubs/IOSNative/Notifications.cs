// Stand-in for the iOS native plugin's local notifications (recorded and printed) and its rating
// popup (prints its texts; on a later frame reports the button in IOSRateUsPopUp.answer).
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSNotificationController {
  public static IOSNotificationController instance = new IOSNotificationController();
  public readonly List<string> scheduled = new List<string>();

  static IOSNotificationController() {
    Engine.OnReset += () => instance = new IOSNotificationController();
  }

  /// <summary>
  /// The sound and badge arguments are ignored here, and nothing reaches iOS: the message is only
  /// recorded and printed, whereas the plugin's call schedules an iOS local notification.
  /// </summary>
  public void ScheduleNotification(int seconds, string message, bool sound, int badges) {
    scheduled.Add(message + " in " + seconds + "s");
    Console.WriteLine("iOS notification: " + scheduled[scheduled.Count - 1]);
  }
}

public class CEvent {
  public object data;
}

public class IOSRateUsPopUp : MonoBehaviour {
  public const int LATER = 0, DECLINED = 1, RATE = 2;
  // the button the user presses
  public static int answer = LATER;
  private Dictionary<string, Action<CEvent>> _listeners = new Dictionary<string, Action<CEvent>>();

  static IOSRateUsPopUp() {
    Engine.OnReset += () => answer = LATER;
  }

  public static IOSRateUsPopUp Create(string title, string message, string rate, string remind, string declined) {
    Console.WriteLine("iOS popup: " + title + " / " + message + " [" + rate + "] [" + remind + "] [" + declined + "]");
    IOSRateUsPopUp pop = new GameObject("IOSRateUsPopUp").AddComponent<IOSRateUsPopUp>();
    Engine.Later(() => {
      Console.WriteLine("iOS popup: the user presses " + new[] { remind, declined, rate }[answer]);
      if (pop._listeners.ContainsKey("complete")) pop._listeners["complete"](new CEvent { data = answer });
    });
    return pop;
  }

  public void addEventListener(string eventName, Action<CEvent> handler) {
    _listeners[eventName] = handler;
  }
}
