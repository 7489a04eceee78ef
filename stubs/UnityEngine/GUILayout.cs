// Stand-in for Unity's GUILayout: each GUI pass (a frame) lays out its labels and [buttons] in rows,
// the controls between BeginHorizontal and EndHorizontal on one row, for the host to print. The
// host queues a click on a button by its text; that button returns true once, when next drawn.
using System.Collections.Generic;

namespace UnityEngine {
  public static class GUILayout {
    public static readonly List<string> rows = new List<string>();
    static readonly List<string> clicks = new List<string>();
    static int pass;
    static bool horizontal;

    static GUILayout() {
      Engine.OnReset += () => { rows.Clear(); clicks.Clear(); pass = 0; horizontal = false; };
    }

    public static void Click(string button) { clicks.Add(button); }

    static void Add(string text, bool newRow) {
      if (pass != Time.frameCount) { pass = Time.frameCount; rows.Clear(); }
      if (newRow) rows.Add(text);
      else rows[rows.Count - 1] += (rows[rows.Count - 1].Length > 0 ? "  " : "") + text;
    }

    public static void Label(string text) { Add(text, !horizontal); }

    public static bool Button(string text) {
      Add("[" + text + "]", !horizontal);
      return clicks.Remove(text);
    }

    public static void BeginHorizontal() { Add("", true); horizontal = true; }
    public static void EndHorizontal() { horizontal = false; }
  }
}
