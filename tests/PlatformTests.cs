/*
 * Exercises platform services after TestHost starts the game: Android sign-in and push
 * registration, the one-a-day limit on scheduled notifications, the cycling audio and controller
 * settings, the iOS rating callback, and Julian date encoding. Most tests read state recorded by
 * the services the game talks to, such as GSServer's received messages and
 * AndroidNotificationManager's scheduled list.
 */
using System;
using GameSparks.Core;
using UnityEngine;
using Xunit;

public class PlatformTests {
  [Fact]
  public void AndroidSignsInThenSendsPushIdAndSettings() {
    Game game = TestHost.Start("Android");
    // Two seconds of frames give sign-in and push registration time to finish before the backend
    // is inspected.
    Engine.Run(2f, 0.1f);

    BackendSupport backend = game.platform.backend;
    Assert.Equal(AuthenticationStatus.AUTHENTICATED, backend.authenticationStatus);
    Assert.Equal(GSServer.signedIn, backend.PlayerProfile.id);
    Assert.Equal(GoogleCloudMessageService.instance.registrationId, game.playerData.pushToken);
    Assert.Equal(game.playerData.pushToken, GSServer.pushIds[backend.PlayerProfile.id]);

    game.platform.UpdatePlatformSettings();
    // The settings are expected in the second message the server received, index 1.
    Assert.Contains("SettingAudio=AUDIO_MUSIC, SettingController=CTRL_BUTTONS", GSServer.received[1]);
  }

  [Fact]
  public void OneNotificationADay() {
    Game game = TestHost.Start("Android");

    game.platform.ScheduleNotification(60, "NOTIFY.Come_Back", "NOTIFY.Daily_Rewards");
    game.platform.ScheduleNotification(60, "NOTIFY.Come_Back", "NOTIFY.Daily_Rewards");
    // The first two calls share a delay and yield one entry; the third, 86400 seconds later, adds
    // the second entry.
    game.platform.ScheduleNotification(60 + 86400, "NOTIFY.Come_Back", "NOTIFY.Daily_Rewards");

    Assert.Equal(new[] { "The water is waiting: Your daily rewards are ready. in 60s",
      "The water is waiting: Your daily rewards are ready. in 86460s" }, AndroidNotificationManager.instance.scheduled);
  }

  [Fact]
  public void AudioSettingCycles() {
    Game game = TestHost.Start();
    UserSetting audio = game.platform.settings[0];

    // The expected states are listed in toggle order from the starting state, so the order of
    // these tuples matters.
    foreach (var (title, fx, music) in new[] { ("SETTINGS.Audio_Disabled", false, false),
        ("SETTINGS.SoundFx_Only", true, false), ("SETTINGS.Music_And_Fx", true, true) }) {
      audio.ToggleSetting();
      Assert.Equal(title, audio.titleId);
      Assert.Equal((fx, music), (game.playerData.soundFxEnabled, game.playerData.musicEnabled));
      // Sound effects map to a listener volume of 1 or 0, and music maps to the AudioSource mute
      // flag, inverted.
      Assert.Equal((fx ? 1f : 0f, !music), (AudioListener.volume, game.GetComponent<AudioSource>().mute));
    }
  }

  [Fact]
  public void ControllerSettingCycles() {
    Game game = TestHost.Start();
    UserSetting ctrl = game.platform.settings[1];

    foreach (var (title, scheme) in new[] { ("SETTINGS.Use_Swipe", ControlScheme.SWIPE),
        ("SETTINGS.Use_Gyro", ControlScheme.GYRO), ("SETTINGS.Use_Keyboard", ControlScheme.KEYBOARD),
        ("SETTINGS.Use_Buttons", ControlScheme.BUTTONS) }) {
      ctrl.ToggleSetting();
      Assert.Equal((title, scheme), (ctrl.titleId, game.playerData.controlScheme));
    }
  }

  [Theory]
  [InlineData(IOSRateUsPopUp.RATE, true)]
  [InlineData(IOSRateUsPopUp.DECLINED, false)]
  public void RatingReportsTheRateButtonOnly(int button, bool expected) {
    Game game = TestHost.Start("IPhonePlayer");
    // The button the popup reports; only RATE leads to true.
    IOSRateUsPopUp.answer = button;
    bool? rated = null;

    game.platform.RateApp((r) => rated = r);
    Engine.Frame(0.1f);

    Assert.Equal(expected, rated);
  }

  [Fact]
  public void JulianDateOfAKnownDate() {
    double jd = JulianDate.encode(new DateTime(2000, 1, 1, 18, 0, 0));
    // Julian days begin at noon, so 18:00 on 1 January 2000 lies a quarter day into day 2451545,
    // and daysOnly drops that fraction.
    Assert.Equal(2451545.25, jd, 6);
    Assert.Equal(2451545, JulianDate.daysOnly(jd));
  }
}
