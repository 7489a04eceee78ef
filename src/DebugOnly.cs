/*
 * Thin wrappers that write a message, or a string.Format result, to Unity's log.
 */
using UnityEngine;

public static class DebugOnly {
  public static void Log(string message) {
    Debug.Log(message);
  }

  public static void Format(string format, params object[] args) {
    Debug.Log(string.Format(format, args));
  }
}
