using System.Collections.Generic;
using System.Linq;
using GA;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using Xunit;

public class AnalyticsTests {
  static IEnumerable<string> FPSEvents() {
    // Cuts the shared prefix: "GA_Event event_id=GA:AverageFPS value=4" becomes "AverageFPS
    // value=4".
    return GA_Queue.queue.Where(e => e.Contains("FPS")).Select(e => e.Substring("GA_Event event_id=GA:".Length));
  }

  [Fact]
  public void EachCallReachesGAGameSparksAndTalkingData() {
    TestHost.Start();
    Game.inst.gameObject.AddComponent<GameSparksUnity>();
    // Two frames of 0.1 s, so the added component gets its Start and Update before the request is
    // sent.
    Engine.Run(0.2f, 0.1f);
    new DeviceAuthenticationRequest().Send(null);
    AnalyticsSupport analytics = Game.inst.platform.analytics;
    BossData boss = new BossData { id = "boss1" };
    IAPDef iap = new IAPDef { id = "c1", pricetag = "$1" };

    analytics.NewGame(boss);
    analytics.NewGameOver(boss, new GameTotals { throws = 3, score = 120 });
    analytics.NewReward(new PromoDef { id = "ad", amount = 100 });
    analytics.NewReward("bonus", 50);
    analytics.NewPurchase("shield", 2);
    analytics.NewUse("shield");
    analytics.NewIAPInitiated(iap, "o1", "Google");
    analytics.NewIAPCompleted(iap, "o1", "Google", true);

    Assert.Superset(new HashSet<string> { "GA_Event event_id=game_start:boss1", "GA_Event event_id=game_over:boss1:score value=120",
      "GA_Event event_id=promo:ad:Coins value=100", "GA_Purchase amount=1 currency=$1 event_id=appstore:Google:c1" }, new HashSet<string>(GA_Queue.queue));
    Assert.Equal(8, GSServer.received.Count);
    Assert.Contains("JUMPS=0, SCORE=120", GSServer.received[1]);
    Assert.Equal(8, TalkingData.events.Count);
    Assert.Contains("score=120, throws=3", TalkingData.events[1]);
  }

  [Theory]
  [InlineData(0.25f, new[] { "AverageFPS value=4", "CriticalFPS value=2" })]
  [InlineData(0.03125f, new[] { "AverageFPS value=32" })]
  public void PauseSendsTheAverageAndCountsSlowWindowsOnce(float frame, string[] sent) {
    TestHost.Start().gameObject.AddComponent<AnalyticsFPS>();
    // That is 12 frames of 0.25 s (4 a second) or 96 frames of 1/32 s (32 a second); the repeated
    // pause that follows must add nothing.
    Engine.Run(3f, frame);
    Engine.Pause(true);
    Engine.Pause(true);

    Assert.Equal(sent, FPSEvents());
  }

  [Fact]
  public void AShortWindowIsKeptAndResumeResets() {
    TestHost.Start().gameObject.AddComponent<AnalyticsFPS>();
    Engine.Run(1f, 1f / 32);
    Engine.Pause(true);
    // The first pause, after 1 s, is expected to send nothing; the 48 is the 32 + 64 frames of the
    // first 2 s, divided by 2 s.
    Engine.Run(1f, 1f / 64);
    Engine.Pause(true);
    Engine.Run(2f, 1f / 128);
    // After resuming, the frames stepped at 128 a second while paused must not count, so the last
    // pause sends 32.
    Engine.Pause(false);
    Engine.Run(2f, 1f / 32);
    Engine.Pause(true);

    Assert.Equal(new[] { "AverageFPS value=48", "AverageFPS value=32" }, FPSEvents());
  }

  [Theory]
  [InlineData(true, "c1", "$1 event_id=appstore:Google:c1")]
  [InlineData(false, "c1", "$1 event_id=appstore:failed:Google:c1")]
  [InlineData(false, null, " event_id=appstore:failed:Google:(noproduct)")]
  public void GAPurchaseEventNamesTheOutcomeAndProduct(bool success, string id, string expected) {
    TestHost.Start();
    IAPDef iap = id == null ? null : new IAPDef { id = id, pricetag = "$1" };

    Game.inst.platform.analytics.NewIAPCompleted(iap, "o1", "Google", success);

    Assert.Equal("GA_Purchase amount=1 currency=" + expected, Assert.Single(GA_Queue.queue));
  }

  [Theory]
  [InlineData(PromoType.free_gift, "event YOUR_AD_IMPRESSION_EVENT_TOKEN")]
  [InlineData(PromoType.Share, null)]
  public void AdjustCountsFreeGiftRewardsAsAdImpressions(PromoType type, string tracked) {
    TestHost.Start();
    AnalyticsSupportAdjust adjust = new AnalyticsSupportAdjust();
    adjust.Connect(Game.inst.platform.backend.PlayerProfile);

    adjust.NewReward(new PromoDef { type = type });

    // The first tracked entry is skipped; null means the reward tracked nothing.
    Assert.Equal(tracked, Adjust.tracked.Skip(1).SingleOrDefault());
  }
}
