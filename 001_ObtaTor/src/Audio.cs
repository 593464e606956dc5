/*
 * Holds the sound effects the game can play, as public SoundEffect fields grouped under Inspector
 * headers for UI, balls and turret, chests, customizing, lucky box, stars and the boss transition.
 * Each field is assigned in the Unity Inspector. The component has no behaviour of its own, since
 * Start is empty, so other code that reaches this component reads the fields directly.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Audio : MonoBehaviour
{
	public SoundEffect uiClick;
	public SoundEffect levelComplete;
	public SoundEffect levelCompleteUIAppear;
	public SoundEffect levelCompleteUIDisappear;

	public SoundEffect fill1Percent;
	public SoundEffect fillComplete;

	/// <summary>
	/// The lucky box has its own fill sounds, separate from the generic fill1Percent and
	/// fillComplete pair above.
	/// </summary>
	public SoundEffect luckyBoxFill1Percent;
	public SoundEffect luckyBoxFillComplete;

	public SoundEffect coinsAppear;
	public SoundEffect coinsCount;
	public SoundEffect worldTransition;

	[Header("Balls & Turret")]
	public SoundEffect turretShoot;
	public SoundEffect collisionGlass;
	public SoundEffect jumpPad;
	public SoundEffect ballEnterLiquid;
	public SoundEffect ballHitBucket;
	public SoundEffect bucketFilled;
	public SoundEffect bossKilled;
	public SoundEffect bossEpicKilled;
	public SoundEffect ballHitBoss;
	public SoundEffect ballHitMonster;
	public SoundEffect ballEnterPortal;

	[Header("Chests")]
	public SoundEffect chestKeyCollect;
	public SoundEffect chestKeyCounter;
	public SoundEffect chestOpenCoins;
	public SoundEffect chestOpenBall;
	public SoundEffect chestRoomOpen;
	public SoundEffect chestRoomKeyAppear;
	public SoundEffect chestLocked;
	public SoundEffect newBallPopup;

	[Header("Customize")]
	public SoundEffect customizeLocked;
	public SoundEffect customizeSelect;
	public SoundEffect customizeRandomBleep;
	public SoundEffect customizeUnlock;

	[Header("Lucky Box")]
	public SoundEffect luckyBoxAppear;
	public SoundEffect luckyBoxOpenCoins;
	public SoundEffect luckyBoxOpenBalls;

	[Header("Star UI")]
	public SoundEffect starSpawn;
	public SoundEffect starCount;
	public SoundEffect starAppearUI;

	[Header("Boss Transition")]
	public SoundEffect bossTransitionAppear;
	public SoundEffect bossListAppear;
	public SoundEffect bossListElimination;
	public SoundEffect bossListBlobAppear;
	public SoundEffect bossListLootBall;
	public SoundEffect bossListLootCoins;
	public SoundEffect bossLineProgress;
	public SoundEffect bossLineStepCompleted;
	public SoundEffect bossLineStepReached;
	public SoundEffect bossLineBossReached;

	/// <summary>
	/// A plain tuning value stored beside the sounds; nothing in this class reads it.
	/// </summary>
	public float turretResetTime;

	private void Start()
	{
	}
}
