/*
 * Sets up one scene-wide Game per scene. It picks the platform support for the Unity platform it
 * runs on and initialises it. It then hands each frame's Update to that platform and disconnects
 * analytics on quit. It also applies the player's sound and music switches.
 */
using UnityEngine;

public class Game : MonoBehaviour {
  public static Game inst;

  public PlatformSupport platform;
  public PlayerData playerData;
  private AudioSource _music;

  void Awake() {
    // Set before the platform is built and initialised, since code such as BackendSupportGS's
    // constructor reads Game.inst.
    inst = this;
    playerData = new PlayerData();
    _music = gameObject.AddComponent<AudioSource>();

    switch (Application.platform) {
      case RuntimePlatform.Android:
        platform = new PlatformSupportAndroid();
        break;
      case RuntimePlatform.IPhonePlayer:
        platform = new PlatformSupportIOS();
        break;
      case RuntimePlatform.WindowsWebPlayer:
      case RuntimePlatform.OSXWebPlayer:
        platform = new PlatformSupportWeb();
        break;
      default:
        // Any platform not listed, the editor and desktop players among them, gets a backend with
        // no server.
        platform = new PlatformSupportDefault { backend = new BackendSupportNone() };
        break;
    }
    platform.Init();
    // Runs after the AudioSource is added. Turning sound effects off sets the listener's volume to
    // 0, which silences the music too.
    UpdateAudioSettings();
  }

  void Start() {
    // a backend that needs no sign-in knows its player at once
    if (platform.backend.PlayerProfile != null)
      platform.analytics.Connect(platform.backend.PlayerProfile);
  }

  void Update() {
    platform.Update();
  }

  void OnApplicationQuit() {
    platform.analytics.Disconnect();
  }

  public void UpdateAudioSettings() {
    AudioListener.volume = playerData.soundFxEnabled ? 1f : 0f;
    _music.mute = !playerData.musicEnabled;
  }
}
