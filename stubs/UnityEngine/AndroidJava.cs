// Stand-in for Unity's AndroidJavaObject (UnityEngine): a handle to a Java object on Android. Off Android there is no
// Java side, and the game only names the type.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
	}
}
