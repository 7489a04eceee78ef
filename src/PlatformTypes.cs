/*
 * Declares the contracts between the game and each platform. A PlatformSupport bundles analytics,
 * payments, the backend, settings, promotions, share targets and ad providers. The payment
 * callbacks are delegates, so PaymentManager can hand its own handlers to every provider. The file
 * also holds the plain records and enums these contracts pass around.
 */
using System.Collections.Generic;

public interface PlatformSupport {
  AnalyticsSupport analytics { get; }
  PaymentManager payment { get; }
  /// <summary>
  /// The only settable member, because Game assigns BackendSupportNone to the default platform
  /// after constructing it.
  /// </summary>
  BackendSupport backend { get; set; }
  List<UserSetting> settings { get; }
  List<PromoDef> promos { get; }
  List<SocialConnectType> shares { get; }
  List<AdSupport> adProviders { get; }
  /// <summary>
  /// Game calls this once in Awake, before any Update and before Start reads backend.
  /// </summary>
  void Init();
  void Update();
  void ScheduleNotification(int deltaseconds, string titleId, string textId);
  void RateApp(PlatformRatedAppEvent evt);
  void UpdatePlatformSettings();
}

public interface AnalyticsSupport {
  void Connect(PlayerProfile profile);
  void NewEvent(string id, int value);
  void NewGame(BossData boss);
  void NewGameOver(BossData boss, GameTotals totals);
  void NewReward(PromoDef promo);
  void NewReward(string id, int coins);
  void NewPurchase(string id, int amount);
  void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod);
  void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success);
  void NewUse(string id);
  void Disconnect();
}

public interface PaymentSupport {
  void Init(PaymentInitiatedEvent onStart, PaymentCompletedEvent onDone);
  bool IsAvailable();
  bool HasPendingPurchases();
  /// <summary>
  /// The provider answers through onDone with a table, and PaymentManager keeps that table in place
  /// of its own.
  /// </summary>
  void RefreshProductList(Dictionary<string, IAPDef> items, PaymentItemsUpdatedEvent onDone);
  void RestorePurchases();
  void BuyItem(IAPDef prod);
}

public interface BackendSupport {
  void RegisterSocialConnect(SocialConnectType type, SocialConnect connect);
  void UpdateUserSettings();
  AuthenticationStatus authenticationStatus { get; }
  void SetPushId(string pushId);
  /// <summary>
  /// May be null: BackendSupportGS returns null until sign-in, and Game.Start connects analytics
  /// only when it is set.
  /// </summary>
  PlayerProfile PlayerProfile { get; }
}

public interface AdSupport {
}

public delegate void PaymentInitiatedEvent(PaymentSupport source, IAPDef item, string order);
/// <summary>
/// A null error means the payment went through; PaymentManager treats a non-null error as a
/// Localization id.
/// </summary>
public delegate void PaymentCompletedEvent(PaymentSupport source, IAPDef item, string order, string error);
public delegate void PaymentItemsUpdatedEvent(Dictionary<string, IAPDef> items);
public delegate void PlatformRatedAppEvent(bool rated);

public enum TargetCustomer { ITUNES }
/// <summary>
/// BackendSupportGS sends state.ToString() to the server, so renaming a member changes what the
/// backend receives, e.g. "AUDIO_FX".
/// </summary>
public enum UserSettingState { OFF, AUDIO_NONE, AUDIO_FX, AUDIO_MUSIC, CTRL_SWIPE, CTRL_GYRO, CTRL_BUTTONS, CTRL_KEYBOARD }
/// <summary>
/// Order matters: PlayerData.NextControlScheme steps through these by value and wraps from the last
/// back to the first.
/// </summary>
public enum ControlScheme { BUTTONS, SWIPE, GYRO, KEYBOARD }
/// <summary>
/// Keys of BackendSupportGS's connect table. GSDEVICE must be registered before GameSparks reports
/// itself available, or the lookup there throws KeyNotFoundException.
/// </summary>
public enum SocialConnectType { GSDEVICE, WECHAT }
public enum AuthenticationStatus { NONE, AUTHENTICATED }
public enum PromoType { free_gift, Share, Invite }
public enum PromoFrequency { Daily }
public enum CreditsType { Coins, Dryers }

public class IAPDef {
  /// <summary>
  /// pricetag, realPrice and realCurrency are filled only by SetRealPrice; PaymentManager's
  /// catalogue sets just id and name, plus the multiplier.
  /// </summary>
  public string id, sku, name, description, pricetag, realCurrency;
  public float realPrice;
  public int costFirst, costOther;
  /// <summary>
  /// 1 for ordinary products; the coin doubler and tripler in PaymentManager's catalogue set 2 and
  /// 3.
  /// </summary>
  public int iapMultiplier = 1;

  public void SetRealPrice(string tag, float price, string currency) {
    pricetag = tag;
    realPrice = price;
    realCurrency = currency;
  }
}

public class PromoDef {
  public string id;
  public int amount;
  public PromoType type;
  public PromoFrequency freq;
  public SocialConnectType social;
  public CreditsType currency;
}

public class PlayerProfile {
  public string id;
}

public class BossData {
  public string id;
}

public class GameTotals {
  public int throws, waterUsed, killedEnemies, pickedCoins, jumps, score;
  public float coveredDistance;
}

public class AdSupportSpilGames : AdSupport {
}
