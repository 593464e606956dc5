/*
 * Boots the game through GameHost and checks that the main menu waits with no level until Start is
 * clicked. The click loads level 1, which must complete within thirty simulated seconds. A second
 * test reads the private static global float table on Shader to check the world bend values set
 * after boot.
 */
using System.Reflection;
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void GameWaitsOnTheMainMenuUntilStartPlaysTheFirstLevel()
	{
		GameHost.Start();
		GameHost.Run(20f);
		Assert.True(UIDirector.instance.mainMenu.IsInteractable());
		Assert.True(LevelController.Instance.currentLevel == null);
		Assert.Null(GameHost.Click("Runner/Canvas/MainMenu/Buttons/Start"));
		GameHost.Run(1f);
		Assert.Equal("Level 1(Clone)", LevelController.Instance.currentLevel.name);
		Assert.True(UIDirector.instance.gameplay.IsInteractable() && !UIDirector.instance.mainMenu.gameObject.activeSelf);
		// Each pass runs one second and fails after thirty.
		for (float t = 0; !LevelController.Instance.currentLevelCompleted; t++)
		{
			Assert.True(t < 30, "timed out");
			GameHost.Run(1f);
		}
	}

	[Fact]
	public void WorldBendIsSetForTheShaders()
	{
		GameHost.Start();
		GameHost.Run(0.1f);
		var globals = (Dictionary<string, float>)typeof(Shader).GetField("s_GlobalFloats", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(500f, globals["BEND_START"]);
		Assert.Equal(0.002f, globals["BEND_STRENGTH"], 6);
	}
}
