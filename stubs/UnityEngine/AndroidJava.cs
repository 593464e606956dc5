// Stand-in for Unity's AndroidJavaObject (UnityEngine): a handle to a Java object on Android. Off Android there is no
// Java side, so making one only logs the class asked for.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			Debug.Log("AndroidJavaObject: " + className + " (no Java side off Android)");
		}
	}
}
