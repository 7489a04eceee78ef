// Stand-in for Unity's meshes and physics: a Mesh that keeps what it is given and works out its
// normals, and a world whose only collider is the floor, the plane y = 0: a Rigidbody falls under
// gravity onto it (sending OnCollisionEnter to its object) and rays are cast against it.
namespace UnityEngine {
  public class Mesh : Object {
    public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
    public int[] triangles = new int[0];

    public void Clear() {
      vertices = normals = new Vector3[0];
      triangles = new int[0];
    }

    /// <summary>Each vertex's normal: the sum of its triangles' normals (Unity's winding), normalized.</summary>
    public void RecalculateNormals() {
      normals = new Vector3[vertices.Length];
      for (int t = 0; t + 2 < triangles.Length; t += 3) {
        Vector3 a = vertices[triangles[t]], b = vertices[triangles[t + 1]] - a, c = vertices[triangles[t + 2]] - a;
        Vector3 n = new Vector3(b.y * c.z - b.z * c.y, b.z * c.x - b.x * c.z, b.x * c.y - b.y * c.x);
        for (int k = 0; k < 3; k++) normals[triangles[t + k]] += n;
      }
      for (int i = 0; i < normals.Length; i++) normals[i].Normalize();
    }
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

    void Update() {
      Vector3 p = transform.position;
      if (p.y <= 0 && velocity.y <= 0) return;
      velocity.y -= 9.81f * Time.deltaTime;
      p += velocity * Time.deltaTime;
      if (p.y <= 0) {
        p.y = 0;
        velocity = Vector3.zero;
        foreach (Component c in gameObject.components.ToArray()) Engine.Send(c, "OnCollisionEnter");
      }
      transform.position = p;
    }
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
    /// <summary>Hits the floor if the ray meets it within distance (the floor is on every layer).</summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
      float t = -ray.origin.y / ray.direction.y;
      hit = new RaycastHit { point = ray.origin + ray.direction * t };
      return t >= 0 && t <= distance;
    }
  }
}
