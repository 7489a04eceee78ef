// Stand-in for the Android native plugin's push registration (Google Cloud Messaging gives a
// registration id on a later frame) and local notifications (recorded and printed).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleCloudMessageService {
  public static GoogleCloudMessageService instance = new GoogleCloudMessageService();
  public string registrationId;

  static GoogleCloudMessageService() {
    Engine.OnReset += () => instance = new GoogleCloudMessageService();
  }

  public void RgisterDevice() {
    Engine.Later(() => {
      registrationId = "gcm-" + Guid.NewGuid().ToString("N");
      Console.WriteLine("GCM: registered, id " + registrationId);
    });
  }
}

public class AndroidNotificationManager {
  public static AndroidNotificationManager instance = new AndroidNotificationManager();
  public readonly List<string> scheduled = new List<string>();

  static AndroidNotificationManager() {
    Engine.OnReset += () => instance = new AndroidNotificationManager();
  }

  public void ScheduleLocalNotification(string title, string message, int seconds) {
    scheduled.Add(title + ": " + message + " in " + seconds + "s");
    Console.WriteLine("Android notification: " + scheduled[scheduled.Count - 1]);
  }
}
