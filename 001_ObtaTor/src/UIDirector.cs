using UnityEngine;

/// <summary>
/// Root of the UI: owns the panels, sets them up and switches between the main menu, the level
/// HUD and the win and lose screens as the level flow goes.
/// </summary>
public class UIDirector : MonoBehaviour
{
	/// <summary>
	/// The level count at which the first lucky box is offered.
	/// </summary>
	public const int LUCKY_BOX_TEST = 4;

	public static UIDirector instance;

	public static bool canvas_interactable = true;

	/// <summary>
	/// Set once the NO_ADS product is paid.
	/// </summary>
	public static bool no_ads;

	public MainMenu mainMenu;
	public Gameplay gameplay;
	public GameWin gameWin;
	public GameOver gameOver;
	public Customize customizePanel;
	public UIPanel infoPanel;
	public LuckyBox luckyBox;
	public ChestRoom chestRoom;
	public ChallengeRoom challengeRoom;
	public QuitGame quitGame;
	public AndroidRate androidRate;
	public AndroidRateEarly androidRateEarly;
	public DiscountPurchase discountPurchase;
	public HeaderCoins headerCoins;
	public HeaderLevel headerLevel;
	public KeysHeader keysHeader;

	private void Awake()
	{
		instance = this;
		foreach (var panel in GetComponentsInChildren<UIPanel>(true)) panel.Setup(this);
		foreach (var popup in GetComponentsInChildren<UIPopup>(true)) popup.Setup(this);
		foreach (var header in GetComponentsInChildren<UIHeader>(true)) header.Setup(this);
		LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
	}

	private void LevelController_OnLevelLoaded()
	{
		if (!mainMenu.IsInteractable()) ShowGameplay();
	}

	private void ShowGameplay()
	{
		gameplay.Show();
		if (headerLevel) headerLevel.Show();
		if (keysHeader) keysHeader.Show();
	}

	public void ShowMainMenu(bool with_animation = true)
	{
		HideScreens();
		if (headerLevel) headerLevel.Hide(false);
		if (keysHeader) keysHeader.Hide(false);
		mainMenu.Show(with_animation);
		if (headerCoins) headerCoins.Show();
	}

	public void ShowGameWin()
	{
		HideScreens();
		gameWin.Show();
		if (challengeRoom && challengeRoom.ShouldShow()) challengeRoom.Show();
		else if (luckyBox && luckyBox.ShouldShow()) luckyBox.Show();
	}

	public void ShowGameOver()
	{
		HideScreens();
		gameOver.Show();
	}

	/// <summary>
	/// Starts the level; its load shows the HUD once the menu is hidden.
	/// </summary>
	public void LoadLevel()
	{
		mainMenu.Hide();
		LevelController.Instance.StartLevel();
	}

	/// <summary>
	/// Closes the topmost open panel, or on the main menu asks whether to quit.
	/// </summary>
	public void BackPressed()
	{
		UIPanel top = null;
		foreach (var panel in GetComponentsInChildren<UIPanel>())
			if (panel.IsInteractable() && panel != mainMenu && panel != gameplay && panel != quitGame) top = panel;
		if (top) top.Hide();
		else if (quitGame && quitGame.CanShow()) quitGame.OnBackButton();
	}

	public void LaunchGameReviewPopup()
	{
		if (androidRate && !PersistentData.IsPerfectClicked && GameController.LevelIndex == SayKitConfigAccess.GetRateUsAfterLevel())
			androidRate.Show();
	}

	private void HideScreens()
	{
		foreach (UIPanel screen in new UIPanel[] { mainMenu, gameplay, gameWin, gameOver })
			if (screen.gameObject.activeSelf) screen.Hide(false);
	}
}
