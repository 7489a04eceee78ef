// DECLARATION ONLY (issue 4 fills it)
using System;
using UnityEngine;

public class IOSNotificationController {
  public static IOSNotificationController instance = new IOSNotificationController();
  public void ScheduleNotification(int seconds, string message, bool sound, int badges) {}
}

public class CEvent {
  public object data;
}

public class IOSRateUsPopUp : MonoBehaviour {
  public static IOSRateUsPopUp Create(string title, string message, string rate, string remind, string declined) { return new GameObject().AddComponent<IOSRateUsPopUp>(); }
  public void addEventListener(string eventName, Action<CEvent> handler) {}
}
