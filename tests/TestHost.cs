using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the scene does, on an empty engine, with the stand-ins' settings.
static class TestHost {
  public static Game Start(string platform = null, string imsi = null) {
    Engine.Reset();
    Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
    Environment.SetEnvironmentVariable("ANDROID_IMSI", imsi);
    return new GameObject("Game").AddComponent<Game>();
  }
}

// A test class that reads what its run prints.
public abstract class PrintedOutput : IDisposable {
  readonly TextWriter _console = Console.Out;
  protected readonly StringWriter _out = new StringWriter();

  protected PrintedOutput() {
    Console.SetOut(_out);
  }

  public void Dispose() {
    Console.SetOut(_console);
  }
}
