// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject bridge: calls reach the C# class of the
// same full name in stubs/Engine/Java (Java's '$' names a nested class).
namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type type;
        readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        /// <summary>
        /// Dispose does nothing here, whereas Unity releases the Java reference.
        /// </summary>
        public void Dispose() { }

        public T Call<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);

        protected T Invoke<T>(string methodName, object[] args)
        {
            // The stub takes the first method with this name and argument count, without matching
            // argument types as Unity's signature lookup does.
            var method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return Wrap<T>(Player.Call(target, method, args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray()));
        }

        protected static T Wrap<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(typeof(AndroidJavaClass).Assembly.GetType(className.Replace('$', '+')) ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className), null)
        {
        }

        public void CallStatic(string methodName, params object[] args) => Invoke<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
