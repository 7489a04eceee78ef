// DECLARATION ONLY (issue 5 fills it)
using System;

namespace UnityEngine {
  public delegate void AndroidJavaRunnable();

  public struct jvalue {
  }

  public class AndroidJavaObject : IDisposable {
    public AndroidJavaObject(string className, params object[] args) {}
    public T Call<T>(string method, params object[] args) { return default(T); }
    public void Call(string method, params object[] args) {}
    public T CallStatic<T>(string method, params object[] args) { return default(T); }
    public void CallStatic(string method, params object[] args) {}
    public T GetStatic<T>(string field) { return default(T); }
    public IntPtr GetRawClass() { return IntPtr.Zero; }
    public IntPtr GetRawObject() { return IntPtr.Zero; }
    public void Dispose() {}
  }

  public class AndroidJavaClass : AndroidJavaObject {
    public AndroidJavaClass(string className) : base(className) {}
  }

  public class AndroidJavaProxy {
    public AndroidJavaProxy(string javaInterface) {}
  }

  public static class AndroidJNI {
    public static int AttachCurrentThread() { return 0; }
    public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
  }

  public static class AndroidJNIHelper {
    public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
    public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[0]; }
  }
}
