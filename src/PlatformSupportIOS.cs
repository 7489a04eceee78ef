/*
 * Configures iOS: installs BackendSupportGS with device login, runs the shared setup, then appends
 * a restore-purchases setting and targets 60 frames per second. A null push ID keeps Update
 * retrying. Notifications pass only the body text.
 */
using UnityEngine;
public class PlatformSupportIOS : PlatformSupportDefault {

  public PlatformSupportIOS() {
  }

  public override void Init() {
    DebugOnly.Log("PLATFORM: IOS");

    backend = new BackendSupportGS();
    backend.RegisterSocialConnect(SocialConnectType.GSDEVICE, new SocialConnectGSDevice());

    base.Init();
    settings.Add(new SettingRestorePurchases());
    Application.targetFrameRate = 60;
  }

  public override string pushRegistrationId {
    get { 
      return null;
    }
  }

  protected override void DoScheduleNotification(int deltatime, string titleTxt, string bodyTxt) {
    IOSNotificationController.instance.ScheduleNotification(deltatime, bodyTxt, true, 0);
  }

  public override void RateApp(PlatformRatedAppEvent evt) {
    IOSRateUsPopUp pop = IOSRateUsPopUp.Create(Localization.Format("RATE.Rate_Soak!"), Localization.Format("RATE.Please_Rate_Soak"), Localization.Format("RATE.Take_me_there"), Localization.Format("RATE.Later"), Localization.Format("RATE.No_thanks"));
    pop.addEventListener("complete", (e) => {
      // Reports true only when the popup result is 2, then destroys the popup.
      evt((int)e.data == 2);
      GameObject.Destroy(pop);
    });
  }
}
