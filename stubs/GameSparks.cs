// Stand-in for the GameSparks SDK and its server. GameSparksUnity connects when the scene starts
// and reports GS.GameSparksAvailable on a later frame; each request is answered on a later frame
// by GSServer, an in-process server that keeps the players, their push ids and the events it
// received, and prints each request.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Core {
  public static class GS {
    public static Action<bool> GameSparksAvailable;
    public static bool Available { get; internal set; }

    static GS() {
      Engine.OnReset += () => {
        Available = false;
        GameSparksAvailable = null;
        GSServer.players.Clear(); GSServer.pushIds.Clear(); GSServer.received.Clear();
        GSServer.signedIn = null;
      };
    }
  }

  /// <summary>The SDK's scene component: connects to the server once the scene starts.</summary>
  public class GameSparksUnity : MonoBehaviour {
    /// <summary>
    /// Connects without reading an API key or secret, and always succeeds on the next frame; the
    /// SDK's component connects with the keys in its settings.
    /// </summary>
    void Start() {
      Engine.Later(() => {
        GS.Available = true;
        Console.WriteLine("GameSparks: connected");
        if (GS.GameSparksAvailable != null) GS.GameSparksAvailable(true);
      });
    }
  }

  /// <summary>The server: players by device or WeChat id, the signed-in player, what was sent.</summary>
  public static class GSServer {
    public static readonly Dictionary<string, string> players = new Dictionary<string, string>();
    public static readonly Dictionary<string, string> pushIds = new Dictionary<string, string>();
    public static readonly List<string> received = new List<string>();
    public static string signedIn;

    internal static T Handle<T>(string request, Dictionary<string, object> data) where T : GSResponse, new() {
      string text = request + " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}";
      Console.WriteLine("GameSparks server <- " + text);
      T resp = new T();
      if (!GS.Available) {
        resp.Errors = "NOT_CONNECTED";
      } else if (resp is AuthenticationResponse auth) {
        string login = data.ContainsKey("deviceId") ? "device:" + data["deviceId"] : "wechat:" + data["accessToken"];
        if (!players.ContainsKey(login)) players[login] = "player-" + (players.Count + 1);
        auth.UserId = signedIn = players[login];
      } else if (signedIn == null) {
        resp.Errors = "NOT_AUTHORIZED";
      } else {
        received.Add(text);
        if (data.ContainsKey("pushId")) pushIds[signedIn] = (string)data["pushId"];
      }
      return resp;
    }
  }
}

namespace GameSparks.Api.Responses {
  public class GSResponse {
    public string Errors;
    public bool HasErrors { get { return Errors != null; } }
  }

  public class AuthenticationResponse : GSResponse {
    public string UserId;
  }

  public class LogEventResponse : GSResponse {
  }

  public class PushRegistrationResponse : GSResponse {
  }
}

namespace GameSparks.Api.Requests {
  public abstract class GSTypedRequest<R, T> where R : GSTypedRequest<R, T> where T : GSResponse, new() {
    internal readonly Dictionary<string, object> data = new Dictionary<string, object>();

    protected R Set(string key, object value) {
      data[key] = value;
      return (R)this;
    }

    /// <summary>
    /// The server handles the request at once and only the callback waits a frame; the SDK sends it
    /// over its connection and calls back when the answer arrives.
    /// </summary>
    public void Send(Action<T> callback) {
      T resp = GSServer.Handle<T>(GetType().Name, data);
      Engine.Later(() => { if (callback != null) callback(resp); });
    }
  }

  public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse> {
    public DeviceAuthenticationRequest() { Set("deviceId", SystemInfo.deviceUniqueIdentifier); }
    public DeviceAuthenticationRequest SetDeviceOS(string os) { return Set("deviceOS", os); }
  }

  public class WeChatConnectRequest : GSTypedRequest<WeChatConnectRequest, AuthenticationResponse> {
    public WeChatConnectRequest SetAccessToken(string token) { return Set("accessToken", token); }
  }

  public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse> {
    public LogEventRequest SetEventKey(string key) { return Set("eventKey", key); }
    public LogEventRequest SetEventAttribute(string name, string value) { return Set(name, value); }
    public LogEventRequest SetEventAttribute(string name, long value) { return Set(name, value); }
  }

  public class PushRegistrationRequest : GSTypedRequest<PushRegistrationRequest, PushRegistrationResponse> {
    public PushRegistrationRequest SetDeviceOS(string os) { return Set("deviceOS", os); }
    public PushRegistrationRequest SetPushId(string pushId) { return Set("pushId", pushId); }
  }
}
