// Stand-in for Unity's AndroidJavaObject, the bridge to the phone: every call is written to
// Engine.Log and answers a default value (the payment SDK behind it never calls back).
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className, "new", args) { }
        protected AndroidJavaObject(string className, string kind, object[] args)
        {
            this.className = className;
            Log(kind, "", args);
        }

        protected void Log(string kind, string member, object[] args)
        {
            Engine.Log.Add("Android " + kind + " " + className + (member == "" ? "" : "." + member) + "(" + string.Join(", ", args) + ")");
        }

        public void Call(string methodName, params object[] args) { Log("Call", methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log("Call", methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Log("CallStatic", methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log("CallStatic", methodName, args); return default(T); }
        // A static object field (the activity) is a live object on the phone: it answers as a bridge object.
        public T GetStatic<T>(string fieldName)
        {
            Log("GetStatic", fieldName, new object[0]);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }
    }
}
