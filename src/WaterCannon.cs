// DECLARATION ONLY (issue 7 fills it)
using UnityEngine;

public class WaterCannon : MonoBehaviour {
}

public static class Vector3Extensions {
  public static float sqrDistanceTo(this Vector3 a, Vector3 b) {
    return (a - b).sqrMagnitude;
  }
}
