// Stand-in for Unity's AndroidJavaClass: a Java class reached through the logging bridge.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, "class", new object[0]) { }
    }
}
