// The host's part: what the Unity engine and the scene do. It creates the scene's objects with
// their components, runs a few seconds of frames, pauses and resumes the app once, and quits.
using System;
using System.Linq;
using UnityEngine;

const float FRAME = 1f / 30;

GameObject game = new GameObject("Game");
game.AddComponent<Game>();
game.AddComponent<AnalyticsFPS>();

GameObject cannon = new GameObject("WaterCannon");
WaterCannon jet = cannon.AddComponent<WaterCannon>();
jet.firing = true;

new GameObject("MoveSample").AddComponent<MoveSample>();
new GameObject("RotateSample").AddComponent<RotateSample>();
new GameObject("SampleInfo").AddComponent<SampleInfo>();

Engine.Run(3f, FRAME);
ShowJet();
jet.firing = false;
foreach (string row in GUILayout.rows) Console.WriteLine("GUI | " + row.Replace("\n", "\nGUI | "));
GUILayout.Click("http://itween.pixelplacement.com");
Engine.Pause(true);
Engine.Pause(false);
Engine.Run(1f, FRAME);
ShowJet();
Engine.Quit();

void ShowJet() {
  int[] tris = cannon.GetComponent<MeshFilter>().mesh.triangles;
  Console.WriteLine("WaterCannon at " + Time.time.ToString("F1") + " s: " + jet.drops.Count(d => d.timeToDie > Time.time && !d.isPuddle)
    + " drops in the air, " + jet.drops.Count(d => d.timeToDie > Time.time && d.isPuddle) + " puddles, a mesh of "
    + Enumerable.Range(0, tris.Length / 3).Count(t => tris[3 * t] != tris[3 * t + 1]) + " triangles");
}
