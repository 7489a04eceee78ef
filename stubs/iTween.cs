// Stand-in for the iTween tweening library: MoveBy and RotateBy (by whole turns) about x, over
// iTween's default time of 1 s, after a delay, eased (easeInOutExpo, easeInOutBack, else linear),
// once or pingPong. The tween is a component on its object; it prints each leg it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
  Hashtable args;
  bool rotate;
  float start, done;
  int legs;

  public static Hashtable Hash(params object[] args) {
    Hashtable table = new Hashtable();
    for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
    return table;
  }

  public static void MoveBy(GameObject target, Hashtable args) { Add(target, args, false); }
  public static void RotateBy(GameObject target, Hashtable args) { Add(target, args, true); }

  static void Add(GameObject target, Hashtable args, bool rotate) {
    iTween tween = target.AddComponent<iTween>();
    tween.args = args;
    tween.rotate = rotate;
    tween.start = Time.time + Convert.ToSingle(args["delay"]);
  }

  void Update() {
    float t = Time.time - start;
    if (t < 0) return;
    bool pingPong = "pingPong".Equals(args["loopType"]);
    float p = pingPong ? t % 2 : Math.Min(t, 1);
    if (p > 1) p = 2 - p;
    float x = Convert.ToSingle(args["x"]), f = Ease(args["easeType"] as string, p), step = x * (f - done);
    done = f;
    if (rotate) transform.rotation = transform.rotation * Quaternion.AngleAxis(360 * step, Vector3.right);
    else transform.position += Vector3.right * step;
    if ((int)t > legs) {
      legs = (int)t;
      Console.WriteLine("iTween: " + name + (rotate ? " turned by x " : " moved by x ") + (MathF.Round(x * f, 2) + 0f).ToString("F2") + " at " + Time.time.ToString("F1") + " s");
      if (!pingPong) Destroy(this);
    }
  }

  static float Ease(string type, float p) {
    const float s = 1.70158f * 1.525f;
    float v = 2 * p;
    switch (type) {
      case "easeInOutExpo": return p < .5f ? MathF.Pow(2, 10 * v - 10) / 2 : 1 - MathF.Pow(2, 10 - 10 * v) / 2;
      case "easeInOutBack":
        if (v < 1) return v * v * ((s + 1) * v - s) / 2;
        v -= 2;
        return (v * v * ((s + 1) * v + s) + 2) / 2;
      default: return p;
    }
  }
}
