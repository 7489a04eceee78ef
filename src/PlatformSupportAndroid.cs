/*
 * Sets up Android: installs BackendSupportGS with device login, runs the shared setup, then
 * registers for push messages. Update later sends the resulting registration ID to the backend.
 * Notifications go to the Android notification manager.
 */
using UnityEngine;
public class PlatformSupportAndroid : PlatformSupportDefault {

  public PlatformSupportAndroid() {
  }

  public override void Init() {
    DebugOnly.Log("PLATFORM: ANDROID");

    backend = new BackendSupportGS();
    backend.RegisterSocialConnect(SocialConnectType.GSDEVICE, new SocialConnectGSDevice());

    base.Init();
    GoogleCloudMessageService.instance.RgisterDevice();
  }

  public override string pushRegistrationId {
    get { 
      return GoogleCloudMessageService.instance.registrationId;
    }
  }

  protected override void DoScheduleNotification(int deltatime, string titleTxt, string bodyTxt) {
    AndroidNotificationManager.instance.ScheduleLocalNotification(titleTxt, bodyTxt, deltatime);
  }
}
