/*
 * Checks the iTween sample scripts by stepping the engine in 0.05 second frames: MoveSample's
 * position along x at set times, RotateSample's turn about x, and SampleInfo's two GUI rows and
 * its link button. RunTo stops once Time.time reaches the target minus 0.01, so float drift in the
 * steps cannot add an extra frame.
 */
using System;
using UnityEngine;
using Xunit;

public class TweenTests : PrintedOutput {
  static void RunTo(float time) {
    while (Time.time < time - 0.01f) Engine.Frame(0.05f);
  }

  [Fact]
  public void MoveSampleGoesTwoAlongXAndBackAgainAfterItsDelay() {
    Engine.Reset();
    Transform t = new GameObject("MoveSample").AddComponent<MoveSample>().transform;

    RunTo(0.65f);
    Assert.Equal(1, t.position.x, 2);
    RunTo(1.15f);
    Assert.Equal(2, t.position.x, 2);
    RunTo(2.15f);
    Assert.Equal(0, t.position.x, 2);
    RunTo(3.15f);
    Assert.Equal(2, t.position.x, 2);
  }

  [Fact]
  public void RotateSampleTurnsAQuarterTurnAboutXAndBack() {
    Engine.Reset();
    Transform t = new GameObject("RotateSample").AddComponent<RotateSample>().transform;

    RunTo(1.45f);
    // Rotating the up vector reveals the turn: after a quarter turn about x it points along z, and
    // after the return it points along y again.
    Vector3 up = t.rotation * new Vector3(0, 1, 0);
    Assert.Equal(1, up.z, 2);
    RunTo(2.45f);
    up = t.rotation * new Vector3(0, 1, 0);
    Assert.Equal(1, up.y, 2);
  }

  [Fact]
  public void SampleInfoShowsItsTextsAndTheButtonOpensTheITweenPage() {
    Engine.Reset();
    new GameObject("SampleInfo").AddComponent<SampleInfo>();
    Engine.Frame(0.05f);
    Assert.Equal(2, GUILayout.rows.Count);
    Assert.StartsWith("iTween can spin", GUILayout.rows[0]);
    Assert.EndsWith("examples visit:  [http://itween.pixelplacement.com]", GUILayout.rows[1]);

    GUILayout.Click("http://itween.pixelplacement.com");
    Engine.Frame(0.05f);
    Engine.Frame(0.05f);
    // The output must hold exactly this one line, so nothing else may print during the run.
    Assert.Equal("OpenURL: http://itween.pixelplacement.com (nothing is opened)" + Environment.NewLine, _out.ToString());
  }
}
