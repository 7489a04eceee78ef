// Stand-in for Unity's Android bridge: it reaches the Java stand-ins (stubs/Java) by their Java
// names and calls them by method name; raw JNI pointers are handles to the same objects.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine {
  public delegate void AndroidJavaRunnable();

  public struct jvalue {
    public IntPtr l;
  }

  public class AndroidJavaObject : IDisposable {
    internal readonly Type type;
    internal readonly object obj; // null for a class: its calls are static

    internal AndroidJavaObject(object javaObject) {
      obj = javaObject;
      type = javaObject.GetType();
    }

    public AndroidJavaObject(string className, params object[] args) {
      type = className == "java.lang.String" ? typeof(string) : typeof(AndroidJavaObject).Assembly.GetType(className);
      if (!(this is AndroidJavaClass))
        obj = type == typeof(string) ? args[0] : Activator.CreateInstance(type, Unwrap(args));
    }

    public T Call<T>(string method, params object[] args) { return (T)Wrap(Invoke(type, obj, method, Unwrap(args))); }
    public void Call(string method, params object[] args) { Call<object>(method, args); }
    public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
    public void CallStatic(string method, params object[] args) { Call<object>(method, args); }
    public T GetStatic<T>(string field) { return (T)Wrap(type.GetField(field).GetValue(null)); }
    public IntPtr GetRawClass() { return AndroidJNI.Handle(type); }
    public IntPtr GetRawObject() { return AndroidJNI.Handle(obj); }
    public void Dispose() {}

    public override string ToString() {
      return (obj ?? type).ToString();
    }

    // Java objects go to C# as AndroidJavaObject; strings, numbers and proxies as they are
    internal static object Wrap(object o) {
      return o == null || o is string || o is AndroidJavaProxy || o.GetType().IsPrimitive ? o : new AndroidJavaObject(o);
    }

    internal static object[] Unwrap(object[] args) {
      return Array.ConvertAll(args, a => a is AndroidJavaObject j ? j.obj : a);
    }

    // By name and number of arguments, public or not
    internal static object Invoke(Type type, object target, string name, object[] args) {
      MethodInfo m = Array.Find(type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static),
        x => x.Name == name && x.GetParameters().Length == args.Length);
      return m.Invoke(target, args);
    }
  }

  public class AndroidJavaClass : AndroidJavaObject {
    public AndroidJavaClass(string className) : base(className) {}
  }

  // A C# listener for a Java interface; the Java side calls it back by method name.
  public class AndroidJavaProxy {
    public AndroidJavaProxy(string javaInterface) {}

    public void Invoke(string methodName, params object[] args) {
      AndroidJavaObject.Invoke(GetType(), this, methodName, Array.ConvertAll(args, AndroidJavaObject.Wrap));
    }
  }

  public static class AndroidJNI {
    public static int AttachCurrentThread() { return 0; }

    public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) {
      object target = Target(obj);
      return Handle(AndroidJavaObject.Invoke(target.GetType(), target, (string)Target(methodID), Array.ConvertAll(args, a => Target(a.l))));
    }

    internal static IntPtr Handle(object o) {
      return GCHandle.ToIntPtr(GCHandle.Alloc(o));
    }

    internal static object Target(IntPtr handle) {
      return GCHandle.FromIntPtr(handle).Target;
    }
  }

  public static class AndroidJNIHelper {
    // the method is found by name when called
    public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return AndroidJNI.Handle(methodName); }

    public static jvalue[] CreateJNIArgArray(object[] args) {
      return Array.ConvertAll(AndroidJavaObject.Unwrap(args), a => new jvalue { l = AndroidJNI.Handle(a) });
    }
  }
}
