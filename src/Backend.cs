using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

// A way to sign in to the backend: it sends its sign-in request and hands on the answer.
public interface SocialConnect {
  void Authenticate(Action<AuthenticationResponse> answer);
}

// No server (web player and editor): a local profile for this device, never signed in.
public class BackendSupportNone : BackendSupport {
  private PlayerProfile _profile = new PlayerProfile { id = SystemInfo.deviceUniqueIdentifier };

  public void RegisterSocialConnect(SocialConnectType type, SocialConnect connect) {
  }

  public void UpdateUserSettings() {
  }

  public AuthenticationStatus authenticationStatus {
    get {
      return AuthenticationStatus.NONE;
    }
  }

  public void SetPushId(string pushId) {
  }

  public PlayerProfile PlayerProfile {
    get {
      return _profile;
    }
  }
}

// GameSparks: connects when the scene starts, then signs the player in through the GSDEVICE connect.
public class BackendSupportGS : BackendSupport {
  private Dictionary<SocialConnectType, SocialConnect> _connects = new Dictionary<SocialConnectType, SocialConnect>();
  private PlayerProfile _profile;

  internal static string deviceOS {
    get {
      return Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "ANDROID";
    }
  }

  public BackendSupportGS() {
    Game.inst.gameObject.AddComponent<GameSparksUnity>();
    GS.GameSparksAvailable += (available) => {
      if (available && _profile == null)
        _connects[SocialConnectType.GSDEVICE].Authenticate(SignedIn);
    };
  }

  private void SignedIn(AuthenticationResponse resp) {
    if (resp.HasErrors) {
      DebugOnly.Log("GameSparks sign-in failed: " + resp.Errors);
      return;
    }
    _profile = new PlayerProfile { id = resp.UserId };
    DebugOnly.Log("GameSparks: signed in as " + _profile.id);
    Game.inst.platform.analytics.Connect(_profile);
  }

  public void RegisterSocialConnect(SocialConnectType type, SocialConnect connect) {
    _connects[type] = connect;
  }

  public void UpdateUserSettings() {
    LogEventRequest req = new LogEventRequest().SetEventKey("USER_SETTINGS");
    foreach (UserSetting s in Game.inst.platform.settings)
      req.SetEventAttribute(s.GetType().Name, s.state.ToString());
    req.Send(null);
  }

  public AuthenticationStatus authenticationStatus {
    get {
      return _profile == null ? AuthenticationStatus.NONE : AuthenticationStatus.AUTHENTICATED;
    }
  }

  public void SetPushId(string pushId) {
    new PushRegistrationRequest().SetDeviceOS(deviceOS).SetPushId(pushId).Send(null);
  }

  public PlayerProfile PlayerProfile {
    get {
      return _profile;
    }
  }
}

// Signs in with this device's id.
public class SocialConnectGSDevice : SocialConnect {
  public void Authenticate(Action<AuthenticationResponse> answer) {
    new DeviceAuthenticationRequest().SetDeviceOS(BackendSupportGS.deviceOS).Send(answer);
  }
}

// Signs in with the token WeChat gives once the user agrees.
public class SocialConnectWeChat : SocialConnect {
  public void Authenticate(Action<AuthenticationResponse> answer) {
    WeChat.SignIn(CurrentBuildTarget.appIdWeChat, (token) => new WeChatConnectRequest().SetAccessToken(token).Send(answer));
  }
}
