using System.Collections.Generic;
using UnityEngine;

public static class Localization {
  private static Dictionary<string, string> _strings;

  // The text for id from Resources/Strings.txt (lines of id=text), formatted with args; an id
  // the table does not hold comes back as it is.
  public static string Format(string id, params object[] args) {
    if (_strings == null) {
      _strings = new Dictionary<string, string>();
      foreach (string line in ((TextAsset)Resources.Load("Strings")).text.Split('\n')) {
        int eq = line.IndexOf('=');
        if (eq > 0)
          _strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
      }
    }
    string text;
    return _strings.TryGetValue(id, out text) ? string.Format(text, args) : id;
  }
}
