// DECLARATION ONLY (issue 4 fills it)
public class GoogleCloudMessageService {
  public static GoogleCloudMessageService instance = new GoogleCloudMessageService();
  public string registrationId;
  public void RgisterDevice() {}
}

public class AndroidNotificationManager {
  public static AndroidNotificationManager instance = new AndroidNotificationManager();
  public void ScheduleLocalNotification(string title, string message, int seconds) {}
}
