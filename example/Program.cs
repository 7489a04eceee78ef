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
  int live = jet.drops.Count(d => d.timeToDie > Time.time), puddles = jet.drops.Count(d => d.timeToDie > Time.time && d.isPuddle);
  int tris = cannon.GetComponent<MeshFilter>().mesh.triangles.Chunk(3).Count(t => t[0] != t[1]);
  Console.WriteLine($"WaterCannon at {Time.time:F1} s: {live - puddles} drops in the air, {puddles} puddles, a mesh of {tris} triangles");
}
