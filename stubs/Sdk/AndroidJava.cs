// Stand-in for Unity's UnityEngine.AndroidJavaObject / AndroidJavaClass (the Java bridge), headless: calls are logged and answered with nothing.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Headless stand-in for a Java object handle. There is no phone behind it: each call is
    /// logged as one line (object, method, arguments) and answers default(T). No callbacks ever.
    /// </summary>
    public class AndroidJavaObject
    {
        // What the log lines call this object: a class name, or "Class.field" for a static field.
        internal readonly string javaName;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            Debug.Log("AndroidJava: new " + className + "(" + Join(args) + ")");
        }

        // Used by AndroidJavaClass and GetStatic: makes a handle without logging a construction.
        private protected AndroidJavaObject(string name, bool quiet)
        {
            javaName = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + javaName + "." + methodName + "(" + Join(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + javaName + "." + methodName + "<" + typeof(T).Name + ">(" + Join(args) + ")");
            return default(T);
        }

        /// <summary>
        /// Answers default(T), except that an object-typed field (e.g. "currentActivity") gives a
        /// new handle for it, so chained calls on it work and are logged.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJava: " + javaName + ".GetStatic<" + typeof(T).Name + ">(" + fieldName + ")");
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(javaName + "." + fieldName, true);
            }
            return default(T);
        }

        public override string ToString()
        {
            return javaName;
        }

        private static string Join(object[] args)
        {
            if (args == null)
            {
                return "null";
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                {
                    text.Append(", ");
                }
                text.Append(args[i] == null ? "null" : args[i].ToString());
            }
            return text.ToString();
        }
    }

    /// <summary>Headless stand-in for a Java class handle; getting one is not logged.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className, true)
        {
        }
    }
}
