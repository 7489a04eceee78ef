using UnityEngine;

public class Drop : MonoBehaviour {
  public WaterCannon shooter;
  public float timeToDie;
  public float _lifeTime;
  public bool isPuddle;

  void Awake() {
    gameObject.AddComponent<Rigidbody>();
    gameObject.AddComponent<SphereCollider>();
  }

  // It has reached the floor: a puddle until timeToDie.
  void OnCollisionEnter() {
    isPuddle = true;
  }
}
