/*
 * Uses BackendSupportNone and adds an ad provider before base.Init, which then creates ad promos.
 */
using UnityEngine;
public class PlatformSupportWeb : PlatformSupportDefault {

  public PlatformSupportWeb() {
  }

  public override void Init() {
    DebugOnly.Log("PLATFORM: WEB");

    backend = new BackendSupportNone();
    adProviders.Add(new AdSupportSpilGames());

    base.Init();
  }
}
