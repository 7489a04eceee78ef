// Stand-in for the WeChat SDK's sign-in: the WeChat app asks the user to let the game sign in and,
// on a later frame, hands back an access token for this user.
using System;
using UnityEngine;

public static class WeChat {
  public static void SignIn(string appId, Action<string> onToken) {
    Console.WriteLine("WeChat: " + appId + " asks to sign in; the user agrees");
    string token = "wx-" + SystemInfo.deviceUniqueIdentifier;
    Engine.Later(() => onToken(token));
  }
}
