using System.Linq;
using UnityEngine;
using Xunit;

public class WaterJetTests {
  // A new cannon fires the given number of drops, one a frame, then stops.
  static WaterCannon Fire(int drops) {
    Engine.Reset();
    WaterCannon cannon = new GameObject("Cannon").AddComponent<WaterCannon>();
    cannon.firing = true;
    for (int i = 0; i < drops; i++) Engine.Frame(0.15f);
    cannon.firing = false;
    return cannon;
  }

  // The mesh's triangles, without the zeroed rest of its buffer.
  static int[][] Triangles(WaterCannon cannon) {
    int[] t = cannon.GetComponent<MeshFilter>().mesh.triangles;
    return t.Chunk(3).Where(tri => tri[0] != tri[1]).ToArray();
  }

  [Fact]
  public void TheMeshHoldsAJetThenPuddles() {
    WaterCannon cannon = Fire(2);

    int[][] jet = Triangles(cannon);
    Assert.Equal(6 + 2 * 6 + 6, jet.Length);
    Assert.All(jet.Take(6), tri => Assert.Equal(0, tri[0]));
    Assert.All(jet.Skip(18), tri => Assert.Equal(1 + 2 * 6, tri[2]));

    Engine.Run(1f, 0.1f);
    Mesh mesh = cannon.GetComponent<MeshFilter>().mesh;
    Assert.Equal(2 * WaterBlob.PUDDLE_SIDES, Triangles(cannon).Length);
    Assert.True(mesh.normals[0].y > 0.99f);
  }

  // The own drop left is capped at both ends whether the other drop comes before or after it.
  [Theory]
  [InlineData(0, true)]
  [InlineData(1, true)]
  [InlineData(0, false)]
  public void ADropOfAnotherCannonOrAnExpiredDropIsLeftOut(int index, bool ofAnotherCannon) {
    WaterCannon cannon = Fire(2);
    Drop drop = cannon.drops[index];
    if (ofAnotherCannon) drop.shooter = new GameObject("Other").AddComponent<WaterCannon>();
    else drop.timeToDie = Time.time;

    Engine.Frame(0.1f);
    Assert.Equal(6 + 6, Triangles(cannon).Length);
  }
}
