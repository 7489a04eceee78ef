/*
 * Fires pooled drops at a fixed interval while firing is set, and each frame hands the pool to
 * WaterBlob to build the water mesh.
 */
using UnityEngine;

public class WaterCannon : MonoBehaviour {
  public bool firing;
  public float fireInterval = 0.1f;
  public float dropLife = 2f;
  public Vector3 muzzle = new Vector3(0, 1, 0);
  public Vector3 velocity = new Vector3(4, 3, 0);
  /// <summary>
  /// Reused round robin, so the 21st shot takes the first drop. With 0.1 s between shots, 20 shots
  /// span 2 s, the same as dropLife, so a drop is reused about when it dies.
  /// </summary>
  public Drop[] drops = new Drop[20];
  WaterBlob blob;
  int next;
  float nextShot;

  void Awake() {
    blob = gameObject.AddComponent<WaterBlob>();
    for (int i = 0; i < drops.Length; i++) drops[i] = new GameObject("Drop").AddComponent<Drop>();
  }

  void Update() {
    if (firing && Time.time >= nextShot) {
      nextShot = Time.time + fireInterval;
      Drop d = drops[next];
      next = (next + 1) % drops.Length;
      d.shooter = this;
      d.isPuddle = false;
      // muzzle and velocity are in the cannon's local frame and are rotated into world space.
      d.transform.position = transform.position + transform.rotation * muzzle;
      d.rigidbody.velocity = transform.rotation * velocity;
      d._lifeTime = dropLife;
      d.timeToDie = Time.time + dropLife;
    }
    // Runs even when not firing, so the mesh keeps following drops still in the air. next, the
    // slot the following shot will take, is passed too.
    blob.GenerateMesh(this, drops, next);
  }
}

public static class Vector3Extensions {
  public static float sqrDistanceTo(this Vector3 a, Vector3 b) {
    return (a - b).sqrMagnitude;
  }
}
