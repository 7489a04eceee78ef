// DECLARATION ONLY (issue 7 fills it)
using UnityEngine;

public class Drop : MonoBehaviour {
  public WaterCannon shooter;
  public float timeToDie;
  public float _lifeTime;
  public bool isPuddle;
}
