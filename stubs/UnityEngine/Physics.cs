// DECLARATION ONLY (issue 7 fills it)
namespace UnityEngine {
  public class Mesh : Object {
    public Vector3[] vertices;
    public int[] triangles;
    public void Clear() {}
    public void RecalculateNormals() {}
  }
  public class MeshFilter : Component {
    public Mesh mesh;
  }
  public class MeshRenderer : Component {
    public bool receiveShadows;
    public Material material;
  }
  public class Rigidbody : Component {
    public Vector3 velocity;
  }
  public class Collider : Component {
  }
  public class SphereCollider : Collider {
    public float radius;
  }
  public struct Ray {
    public Vector3 origin, direction;
  }
  public struct RaycastHit {
    public Vector3 point;
  }
  public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
  }
}
