/*
 * Holds scene-wide references to controllers and views as static fields, filled by one Init call
 * that searches the loaded scene for each type in turn. Headers and panels read these fields
 * directly, for example gameController.data for coins and cameraController for post-processing, so
 * Init has to run before them. Each search takes the first object from FindObjectsOfType. When
 * none is found, some types log a message and keep their old field value, while others retry with
 * FindObjectOfType and overwrite the field with its result.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class StaticHelper
{
	public static void Init()
	{
		// FindObjectsOfType returns an empty array rather than null when nothing is found, and it
		// skips inactive objects, so a disabled controller counts as missing.
		Object[] array = Object.FindObjectsOfType<CameraController>();
		if (array == null || array.Length == 0)
		{
			// This retry searches the same active objects, so after an empty array it stores null.
			StaticHelper.cameraController = Object.FindObjectOfType<CameraController>();
		}
		else
		{
			// With several instances, index 0 is taken, and Unity does not promise an order; the
			// as cast cannot fail because the array holds only CameraController.
			StaticHelper.cameraController = (array[0] as CameraController);
		}
		Object[] array2 = Object.FindObjectsOfType<GameController>();
		if (array2 == null || array2.Length == 0)
		{
			// Here the field is left as it was, so a second Init in a scene without a
			// GameController keeps the old reference.
			Debug.Log("StaticHelper didn't find GameController in the scene!");
		}
		else
		{
			StaticHelper.gameController = (array2[0] as GameController);
		}
		Object[] array3 = Object.FindObjectsOfType<LevelController>();
		if (array3 == null || array3.Length == 0)
		{
			Debug.Log("StaticHelper didn't find LevelController in the scene!");
		}
		else
		{
			StaticHelper.levelController = (array3[0] as LevelController);
		}
		Object[] array4 = Object.FindObjectsOfType<VisualController>();
		if (array4 == null || array4.Length == 0)
		{
			Debug.Log("StaticHelper didn't find VisualController in the scene!");
		}
		else
		{
			StaticHelper.visualController = (array4[0] as VisualController);
		}
		Object[] array5 = Object.FindObjectsOfType<UIDirector>();
		if (array5 == null || array5.Length == 0)
		{
			Debug.Log("StaticHelper didn't find UIDirector in the scene!");
		}
		else
		{
			StaticHelper.uiDirector = (array5[0] as UIDirector);
		}
		Object[] array6 = Object.FindObjectsOfType<Audio>();
		if (array6 == null || array6.Length == 0)
		{
			Debug.Log("StaticHelper didn't find Audio in the scene!");
		}
		else
		{
			StaticHelper.audio = (array6[0] as Audio);
		}
		Object[] array7 = Object.FindObjectsOfType<DebugUI>();
		if (array7 == null || array7.Length == 0)
		{
			Debug.Log("StaticHelper didn't find DebugUI in the scene!");
		}
		else
		{
			StaticHelper.debugUI = (array7[0] as DebugUI);
		}
		Object[] array8 = Object.FindObjectsOfType<LevelTransition>();
		if (array8 == null || array8.Length == 0)
		{
			Debug.Log("StaticHelper didn't find LevelTransition in the scene!");
		}
		else
		{
			StaticHelper.levelTransition = (array8[0] as LevelTransition);
		}
		Object[] array9 = Object.FindObjectsOfType<BossTransition>();
		if (array9 == null || array9.Length == 0)
		{
			Debug.Log("StaticHelper didn't find BossTransition in the scene!");
		}
		else
		{
			StaticHelper.bossTransition = (array9[0] as BossTransition);
		}
		Object[] array10 = Object.FindObjectsOfType<WorldTransition>();
		if (array10 == null || array10.Length == 0)
		{
			Debug.Log("StaticHelper didn't find WorldTransition in the scene!");
		}
		else
		{
			StaticHelper.worldTransition = (array10[0] as WorldTransition);
		}
		Object[] array11 = Object.FindObjectsOfType<Tutorial>();
		if (array11 == null || array11.Length == 0)
		{
			Debug.Log("StaticHelper didn't find TutorialController in the scene!");
		}
		else
		{
			StaticHelper.tutorialController = (array11[0] as Tutorial);
		}
		Object[] array12 = Object.FindObjectsOfType<UnlockController>();
		if (array12 == null || array12.Length == 0)
		{
			Debug.Log("StaticHelper didn't find UnlockController in the scene!");
		}
		else
		{
			StaticHelper.unlockController = (array12[0] as UnlockController);
		}
		Object[] array13 = Object.FindObjectsOfType<GameInput>();
		if (array13 == null || array13.Length == 0)
		{
			// Input, keys, challenges, purchases, remote config and world use the retry branch
			// instead of logging.
			StaticHelper.gameInput = Object.FindObjectOfType<GameInput>();
		}
		else
		{
			StaticHelper.gameInput = (array13[0] as GameInput);
		}
		Object[] array14 = Object.FindObjectsOfType<KeyController>();
		if (array14 == null || array14.Length == 0)
		{
			StaticHelper.keyController = Object.FindObjectOfType<KeyController>();
		}
		else
		{
			StaticHelper.keyController = (array14[0] as KeyController);
		}
		Object[] array15 = Object.FindObjectsOfType<ChallengeController>();
		if (array15 == null || array15.Length == 0)
		{
			StaticHelper.challengeController = Object.FindObjectOfType<ChallengeController>();
		}
		else
		{
			StaticHelper.challengeController = (array15[0] as ChallengeController);
		}
		Object[] array16 = Object.FindObjectsOfType<Purchaser>();
		if (array16 == null || array16.Length == 0)
		{
			StaticHelper.purchaser = Object.FindObjectOfType<Purchaser>();
		}
		else
		{
			StaticHelper.purchaser = (array16[0] as Purchaser);
		}
		Object[] array17 = Object.FindObjectsOfType<PurchasesController>();
		if (array17 == null || array17.Length == 0)
		{
			StaticHelper.purchasesController = Object.FindObjectOfType<PurchasesController>();
		}
		else
		{
			StaticHelper.purchasesController = (array17[0] as PurchasesController);
		}
		Object[] array18 = Object.FindObjectsOfType<RemoteConfigController>();
		if (array18 == null || array18.Length == 0)
		{
			StaticHelper.remoteConfigController = Object.FindObjectOfType<RemoteConfigController>();
		}
		else
		{
			StaticHelper.remoteConfigController = (array18[0] as RemoteConfigController);
		}
		Object[] array19 = Object.FindObjectsOfType<WorldController>();
		if (array19 == null || array19.Length == 0)
		{
			StaticHelper.worldController = Object.FindObjectOfType<WorldController>();
			return;
		}
		StaticHelper.worldController = (array19[0] as WorldController);
	}

	/// <summary>
	/// Read by the rate panel to switch post-processing and by the level header for its game and UI
	/// cameras.
	/// </summary>
	public static CameraController cameraController;

	/// <summary>
	/// Source of the saved coin balance and the localized font read by the headers.
	/// </summary>
	public static GameController gameController;

	/// <summary>
	/// Its currentLevel tells the keys header whether a challenge level is on.
	/// </summary>
	public static LevelController levelController;

	public static VisualController visualController;

	public static UIDirector uiDirector;

	public static Audio audio;

	public static DebugUI debugUI;

	public static LevelTransition levelTransition;

	public static BossTransition bossTransition;

	public static WorldTransition worldTransition;

	public static Tutorial tutorialController;

	public static RectTransform countInfos;

	public static UnlockController unlockController;

	public static GameInput gameInput;

	/// <summary>
	/// Its data.keys and HaveEnoughKeysForChestRoom feed the keys header.
	/// </summary>
	public static KeyController keyController;

	/// <summary>
	/// Its list is searched for locked Key items by the keys header.
	/// </summary>
	public static ChallengeController challengeController;

	public static Purchaser purchaser;

	public static PurchasesController purchasesController;

	public static RemoteConfigController remoteConfigController;

	public static WorldController worldController;
}
