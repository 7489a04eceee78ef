/*
 * Checks that starting the game picks the platform support class from the Unity platform name. It
 * also checks that setup fills in the backend, analytics, payment, settings, promos, shares and ad
 * providers. Of the platforms tested, only the web player adds an ad provider, and it appends two
 * ad promos after the two WeChat ones.
 */
using System.Linq;
using Xunit;

public class GameTests {
  [Theory]
  [InlineData(null, typeof(PlatformSupportDefault), typeof(BackendSupportNone))]
  [InlineData("Android", typeof(PlatformSupportAndroid), typeof(BackendSupportGS))]
  [InlineData("IPhonePlayer", typeof(PlatformSupportIOS), typeof(BackendSupportGS))]
  public void StartPicksThePlatformAndInitSetsItUp(string unityPlatform, System.Type platform, System.Type backend) {
    Game game = TestHost.Start(unityPlatform);

    Assert.Same(game, Game.inst);
    Assert.IsType(platform, game.platform);
    Assert.IsType(backend, game.platform.backend);
    // The platform object serves as its own analytics.
    Assert.Same(game.platform, game.platform.analytics);
    Assert.NotNull(game.platform.payment);
    Assert.IsType<PlatformSupportDefault.SettingAudio>(game.platform.settings[0]);
    Assert.IsType<PlatformSupportDefault.SettingController>(game.platform.settings[1]);
    Assert.Equal(new[] { "promo_WCShareForCoins", "promo_WCInviteForCoins" }, game.platform.promos.Select(p => p.id));
    Assert.All(game.platform.promos, p => Assert.Equal(PromoFrequency.Daily, p.freq));
    Assert.Equal(new[] { SocialConnectType.WECHAT }, game.platform.shares);
    Assert.Empty(game.platform.adProviders);
  }

  [Fact]
  public void WebPlayerAddsItsAdProviderAndTheAdPromos() {
    Game game = TestHost.Start("WindowsWebPlayer");

    Assert.IsType<PlatformSupportWeb>(game.platform);
    Assert.IsType<BackendSupportNone>(game.platform.backend);
    Assert.IsType<AdSupportSpilGames>(Assert.Single(game.platform.adProviders));
    Assert.Equal(new[] { "promo_WCShareForCoins", "promo_WCInviteForCoins", "promo_AdForKeys", "promo_AdForCoins" },
      game.platform.promos.Select(p => p.id));
    // Indexes 2 and 3 are the ad promos appended after the two WeChat promos.
    Assert.Equal(CreditsType.Dryers, game.platform.promos[2].currency);
    Assert.Equal(CreditsType.Coins, game.platform.promos[3].currency);
  }
}
