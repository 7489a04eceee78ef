/*
 * Provides the shared platform services. Init builds payment, analytics, settings and promos, and
 * it uses backend without creating it, so subclasses must assign backend before base.Init.
 * Analytics calls fan out to every registered service, and the analytics property returns this
 * object itself. Update retries once per second until the backend is authenticated and a push ID
 * exists, then stores and sends it. ScheduleNotification allows one notification per Julian day,
 * leaving delivery to DoScheduleNotification.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlatformSupportDefault : AnalyticsSupport, PlatformSupport {

  private PaymentManager _payment;
  private BackendSupport _backend;
  private List<AdSupport> _adSupport = new List<AdSupport>();
  private List<AnalyticsSupport> _analytics = new List<AnalyticsSupport>();
  private List<UserSetting> _settings = new List<UserSetting>();
  private List<PromoDef> _promos = new List<PromoDef>();
  private List<SocialConnectType> _shares = new List<SocialConnectType>();
  /// <summary>
  /// Seconds left before Update tries the push token again; zero or less means try now.
  /// </summary>
  private float _setPushRetry = 0.0f;

  public PlatformSupportDefault() {
  }

  public void ScheduleNotification(int deltaseconds, string titleId, string textId) {
    // Dividing by 86400 converts seconds to days. For example, 86400 adds 1.0 and 43200 adds 0.5,
    // and the day number from daysOnly becomes the per-day key.
    double calctime = JulianDate.encode(DateTime.Now) + deltaseconds / (60.0 * 60 * 24);
    long caldate = (long)JulianDate.daysOnly(calctime);

    // The day is recorded before scheduling, so a second request landing on the same day is
    // skipped even if its text differs.
    if (!Game.inst.playerData.HasScheduledNotification(caldate)) {
      DebugOnly.Format("Setting notification for day {0}", caldate);

      Game.inst.playerData.SetHasScheduledNotification(caldate);
      DoScheduleNotification(deltaseconds, Localization.Format(titleId), Localization.Format(textId));
    } else {
      DebugOnly.Format("Not setting notification for day {0} - already set", caldate);
    }
  }
  /// <summary>
  /// The base does nothing, so platforms without an override record the day but deliver nothing.
  /// </summary>
  protected virtual void DoScheduleNotification(int deltaseconds, string titleTxt, string bodyTxt) {
  }

  public virtual string pushRegistrationId {
    get { 
      return string.Empty;
    }
  }

  public virtual void RateApp(PlatformRatedAppEvent evt) {
  }

  public virtual void Init() {
    _payment = new PaymentManager();

    _analytics.Add(new AnalyticsSupportGA());
    _analytics.Add(new AnalyticsSupportGS());
    _settings.Add(new SettingAudio());
    _settings.Add(new SettingController());

    _analytics.Add(new AnalyticsSupportTalkingData());
    if (CurrentBuildTarget.supportsAdjust)
      _analytics.Add(new AnalyticsSupportAdjust());
    // ChinaMobile is added without checking its flag; the other providers depend on their flags.
    _payment.Add(new PaymentSupportChinaMobile());
    if (CurrentBuildTarget.supportsChinaTelecom)
      _payment.Add(new PaymentSupportChinaTelecom());
    if (CurrentBuildTarget.supportsUniPay)
      _payment.Add(new PaymentSupportChinaUniPay());
    if (CurrentBuildTarget.supportsGoogleIAP)
      _payment.Add(new PaymentSupportGoogle());
    if (CurrentBuildTarget.supportsIOS)
      _payment.Add(new PaymentSupportIOS());

    backend.RegisterSocialConnect(SocialConnectType.WECHAT, new SocialConnectWeChat());

    _promos.Add(new PromoDef {
      id = "promo_WCShareForCoins",
      amount = 500,
      type = PromoType.Share,
      freq = PromoFrequency.Daily,
      social = SocialConnectType.WECHAT,
    });
    _promos.Add(new PromoDef {
      id = "promo_WCInviteForCoins",
      amount = 200,
      type = PromoType.Invite,
      freq = PromoFrequency.Daily,
      social = SocialConnectType.WECHAT,
    });
    _shares.Add(SocialConnectType.WECHAT);

    // Ad promos are created only if ad providers were added before base.Init. The coin promo sets
    // only id and amount.
    if (_adSupport.Count > 0) {
      _promos.Add(new PromoDef {
        id = "promo_AdForKeys",
        amount = 1,
        currency = CreditsType.Dryers,
        freq = PromoFrequency.Daily,
      });
      _promos.Add(new PromoDef {
        id = "promo_AdForCoins",
        amount = 100,
      });
    }

    // Runs last, after every provider has been added.
    _payment.Init();
  }

  public BackendSupport backend {
    get {
      return _backend;
    }
    set {
      _backend = value;
    }
  }

  public List<UserSetting> settings {
    get {
      return _settings;
    }
  }

  public List<AdSupport> adProviders {
    get {
      return _adSupport;
    }
  }

  public List<PromoDef> promos {
    get {
      return _promos;
    }
  }

  public List<SocialConnectType> shares {
    get {
      return _shares;
    }
  }

  /// <summary>
  /// Returns this, so callers reach the fan-out methods below rather than a single service.
  /// </summary>
  public AnalyticsSupport analytics {
    get {
      return this;
    }
  }

  public PaymentManager payment {
    get {
      return _payment;
    }
  }

  public class SettingAudio : UserSetting {
    public override string titleId {
      get {
        switch (state) {
          case UserSettingState.AUDIO_NONE:
            return "SETTINGS.Audio_Disabled";
          case UserSettingState.AUDIO_FX:
            return "SETTINGS.SoundFx_Only";
          case UserSettingState.AUDIO_MUSIC:
            return "SETTINGS.Music_And_Fx";
          default:
            return string.Empty;
        }
      }
    }

    public override UserSettingState state {
      get {
        // Music counts only when sound effects are on, giving three states: none, effects only,
        // and music with effects.
        if (Game.inst.playerData.soundFxEnabled) {
          if (Game.inst.playerData.musicEnabled)
            return UserSettingState.AUDIO_MUSIC;
          else 
            return UserSettingState.AUDIO_FX;
        } else {
          return UserSettingState.AUDIO_NONE;
        }
      }
    }

    /// <summary>
    /// Cycles through none, effects only, and music with effects, then back to none. Whenever music
    /// is on, both are switched off.
    /// </summary>
    public override void ToggleSetting() {
      if (Game.inst.playerData.musicEnabled) {
        Game.inst.playerData.musicEnabled = false;
        Game.inst.playerData.soundFxEnabled = false;
      } else if (Game.inst.playerData.soundFxEnabled) {
        Game.inst.playerData.musicEnabled = true;
      } else {
        Game.inst.playerData.soundFxEnabled = true;
      }
      Game.inst.UpdateAudioSettings();
    }
  }

  public class SettingController : UserSetting {
    public override string titleId {
      get {
        switch (state) {
          case UserSettingState.CTRL_SWIPE:
            return "SETTINGS.Use_Swipe";
          case UserSettingState.CTRL_GYRO:
            return "SETTINGS.Use_Gyro";
          case UserSettingState.CTRL_BUTTONS:
            return "SETTINGS.Use_Buttons";
          case UserSettingState.CTRL_KEYBOARD:
            return "SETTINGS.Use_Keyboard";
          default:
            return string.Empty;
        }
      }
    }

    public override UserSettingState state {
      get {
        // Any scheme other than gyro, swipe or keyboard shows as buttons.
        switch (Game.inst.playerData.controlScheme) {
          case ControlScheme.GYRO:
            return UserSettingState.CTRL_GYRO;
          case ControlScheme.SWIPE:
            return UserSettingState.CTRL_SWIPE;
          case ControlScheme.KEYBOARD:
            return UserSettingState.CTRL_KEYBOARD;
          default:
            return UserSettingState.CTRL_BUTTONS;
        }
      }
    }

    public override void ToggleSetting() {
      Game.inst.playerData.controlScheme = Game.inst.playerData.NextControlScheme();
    }
  }

  public class SettingRestorePurchases : UserSetting {
    public override string titleId {
      get {
        return "SETTINGS.Restore_Purchases";
      }
    }

    public override void ToggleSetting() {
      Game.inst.platform.payment.RestorePurchases();
    }
  }

  public virtual void UpdatePlatformSettings() {
    _backend.UpdateUserSettings();
  }

  public void Update() {
    // Counts the delay down by frame time. Once a token is stored, pushToken is no longer null and
    // polling stops.
    if (_setPushRetry > 0) {
      _setPushRetry -= Time.deltaTime;
    }

    if (Game.inst.playerData.pushToken == null && _setPushRetry <= 0f) {
      // Waits one second while unauthenticated, and also when the ID is null or empty, as the base
      // and iOS versions return.
      if (backend.authenticationStatus == AuthenticationStatus.NONE) {
        _setPushRetry =  1f;       
      } else {
        string token = this.pushRegistrationId;

        if (token != null && token.Length > 0) {
          Game.inst.playerData.pushToken = token;
          backend.SetPushId(Game.inst.playerData.pushToken);
        } else {
          _setPushRetry = 1f;
        }
      }
    }
  }

  public void Connect(PlayerProfile profile) {
    // Each analytics call below is forwarded to every service in insertion order; an exception
    // from one skips the rest.
    foreach (AnalyticsSupport p in _analytics) {
      p.Connect(profile);
    }
  }

  public void NewEvent(string id, int value) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewEvent(id, value);
    }
  }

  public void NewGame(BossData boss) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewGame(boss);
    }
  }

  public void NewGameOver(BossData boss, GameTotals totals) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewGameOver(boss, totals);
    }
  }

  public void NewReward(PromoDef promo) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewReward(promo);
    }
  }

  public void NewReward(string id, int coins) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewReward(id, coins);
    }
  }

  public void NewPurchase(string id, int amount) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewPurchase(id, amount);
    }
  }

  public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod) {
    foreach (AnalyticsSupport service in _analytics) {
      service.NewIAPInitiated(p, orderid, paymentMethod);
    }
  }
  public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success) {
    foreach (AnalyticsSupport service in _analytics) {
      service.NewIAPCompleted(p, orderid, paymentMethod, success);
    }
  }


  public void NewUse(string id) {
    foreach (AnalyticsSupport p in _analytics) {
      p.NewUse(id);
    }
  }

  public void Disconnect() {
    foreach (AnalyticsSupport p in _analytics) {
      p.Disconnect();
    }
  }
}
