// DECLARATION ONLY (issue 4 fills it)
public interface SocialConnect {
}

public class BackendSupportNone : BackendSupport {
  public void RegisterSocialConnect(SocialConnectType type, SocialConnect connect) {}
  public void UpdateUserSettings() {}
  public AuthenticationStatus authenticationStatus { get { return AuthenticationStatus.NONE; } }
  public void SetPushId(string pushId) {}
  public PlayerProfile PlayerProfile { get { return null; } }
}

public class BackendSupportGS : BackendSupportNone {
}

public class SocialConnectGSDevice : SocialConnect {
}

public class SocialConnectWeChat : SocialConnect {
}
