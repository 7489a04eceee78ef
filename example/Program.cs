// The host's part: what the Unity engine and the scene do. It creates the scene's objects with
// their components, runs a few seconds of frames, pauses and resumes the app once, and quits.
using UnityEngine;

const float FRAME = 1f / 30;

GameObject game = new GameObject("Game");
game.AddComponent<Game>();
game.AddComponent<AnalyticsFPS>();

GameObject cannon = new GameObject("WaterCannon");
cannon.AddComponent<WaterCannon>();

new GameObject("MoveSample").AddComponent<MoveSample>();
new GameObject("RotateSample").AddComponent<RotateSample>();
new GameObject("SampleInfo").AddComponent<SampleInfo>();

Engine.Run(3f, FRAME);
Engine.Pause(true);
Engine.Pause(false);
Engine.Run(1f, FRAME);
Engine.Quit();
