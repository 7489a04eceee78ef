using UnityEngine;

/// <summary>
/// Build switches. Being const, a flag set to false drops the branches that test it from the build.
/// </summary>
public class CurrentBuildTarget {
  public const TargetCustomer customer = TargetCustomer.ITUNES;
  public const int    adFreePlays = 25;        // number of plays you can get for free in the early game
  public const string appIdWeChat = "YOUR_WECHAT_APP_ID";
  public const string channelId = "mm";
  public const string bundleId = "com.lorsanix.mm.Soak";
  /// <summary>
  /// These links differ only in pk_campaign, which tags the action that produced the visit. Keep
  /// pk_kwd the same across them.
  /// </summary>
  public const string urlInvite = "www.peltalor.co/coop/soak/soak_mm.html?pk_campaign=WCInvite&pk_kwd=Soak_MM";
  public const string urlShare = "www.peltalor.co/coop/soak/soak_mm.html?pk_campaign=WCShare&pk_kwd=Soak_MM";
  public const string urlScore = "www.peltalor.co/coop/soak/soak_mm.html?pk_campaign=WCHScore&pk_kwd=Soak_MM";
  public const string urlProfile = "www.peltalor.co/coop/soak/soak_mm.html?pk_campaign=WCProfile&pk_kwd=Soak_MM";
  public const string urlLike = "www.peltalor.co/coop/soak/soak_mm.html?pk_campaign=WCLike&pk_kwd=Soak_MM";
  public const bool   preview = false;    // preview content: if false: build as paid-free or includes ads
  public const bool   logging = false;    // filter for high-level log messages if this is true
  public const string version = "1.123";

  //
  // Support
  //
  public const bool supportsChinaMobile = true;     // enable offline/partner payment
  public const bool supportsEveryplay = false;      // enable optional video recording/replay
  public const bool supportsFacebook = false;       // enable Facebook login, dialog, reward invite, and other graph functions
  public const bool supportsUnityAds = false;       // enable ad video view for coins and ad-free play
  public const bool supportsUniPay = false;         // enable offline/partner payment
  public const bool supportsWeChat = true;          // enable login, chat, share, and friend request sent from WeChat
  public const bool supportsQQ = false;             // enable login, chat, share, and friend request sent from QQ
  public const bool supportsTalkingData = true;     // enable collection of analytics and other targeting info
  public const bool supportsChartBoost = false;     // enable full screen ad after death
  /// <summary>
  /// Gates registration of PaymentSupportIOS in PlatformSupportDefault.Init, apart from the
  /// platform class chosen.
  /// </summary>
  public const bool supportsIOS = false;            // enable iOS support 
  public const bool supportsChinaTelecom = false;   // enable telecom payment
  public const bool supportsSDK360 = false;         // enable 360 support
  /// <summary>
  /// Gates registration of PaymentSupportGoogle in PlatformSupportDefault.Init.
  /// </summary>
  public const bool supportsGoogleIAP = false;      // enable google payment support
  /// <summary>
  /// Gates adding the Adjust analytics provider in PlatformSupportDefault.Init.
  /// </summary>
  public const bool supportsAdjust = false;         // enable Adjust
  public const bool supportsGoogleAnalytics = false;         // enable Google Analytics
  public const bool featuresEscapeToPause = true;   // ESC button opens menu
}
