using UnityEngine;

// DECLARATION ONLY (issue 4 fills it)
public interface SocialConnect {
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

// DECLARATION ONLY (issue 4 fills it)
public class BackendSupportGS : BackendSupport {
  public void RegisterSocialConnect(SocialConnectType type, SocialConnect connect) {}
  public void UpdateUserSettings() {}
  public AuthenticationStatus authenticationStatus { get { return AuthenticationStatus.NONE; } }
  public void SetPushId(string pushId) {}
  public PlayerProfile PlayerProfile { get { return null; } }
}

// DECLARATION ONLY (issue 4 fills it)
public class SocialConnectGSDevice : SocialConnect {
}

// DECLARATION ONLY (issue 4 fills it)
public class SocialConnectWeChat : SocialConnect {
}
