using Host;
using Xunit;

public class StartTests
{
	[Fact]
	public void GameStartsOnMainMenuWithFirstLevelLoaded()
	{
		GameHost.Start();
		GameHost.Run(3f);

		Assert.NotNull(UIDirector.instance);
		Assert.NotNull(UIDirector.instance.mainMenu);
		Assert.True(UIDirector.instance.mainMenu.gameObject.activeInHierarchy);
		Assert.True(LevelController.Instance.currentLevel != null);
		Assert.Equal(0, LevelController.Instance.data.levelIndex);
	}
}
