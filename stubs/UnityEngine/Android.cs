// Stand-in for the game's Android activity (UnityPlayer.currentActivity), which holds its ad and billing
// services. It logs each call as `android: method(args)`. Billing answers unpaid: startbuy never reports a
// purchase, and the activity calls nothing back.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args) =>
            Debug.Log("android: " + methodName + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject();
    }
}
