// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject), through which the ad SDK is asked: there is
// no Java side, so a call is logged with what it is handed and nothing answers. The SDK's answers come by SendMessage.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        // A static field that holds a Java object gives a stand-in for that object; nothing else has a value here.
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;

        public void CallStatic(string methodName, params object[] args) =>
            Debug.Log("Android " + className + "." + methodName + ": " + string.Join(" ", args));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
