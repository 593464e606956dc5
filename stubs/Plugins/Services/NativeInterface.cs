// Stand-in for the native platform bridge (NativeInterface): RateApp opens the game's page in the device's store so the
// player can rate it. No store exists here, so the request is only logged.
using UnityEngine;

public static class NativeInterface
{
	public static void RateApp()
	{
		Debug.Log("NativeInterface (stand-in): open the store's rating page");
	}
}
