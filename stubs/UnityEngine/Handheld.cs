// Stand-in for Unity's Handheld (UnityEngine): the phone's vibration motor. There is no device, so a vibration is
// written through Debug.Log.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Vibrate");
		}
	}
}
