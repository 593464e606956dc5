using System;
using UnityEngine;
using DG.Tweening;
using Lean.Touch;

[ExecuteInEditMode]
[SelectionBase]
public class Cannon : MonoBehaviour
{
	/// <summary>
	/// Seconds a new ball's collider stays off so it does not hit the cannon as it leaves the
	/// muzzle.
	/// </summary>
	private const float BALL_ACTIVATION_DURATION = 1f;
    public int balls = 0;
    public bool unlimitedBalls = false;
    public bool autoShoot = false;
    public bool shooting;
    public float lastShotTime;
    public Transform aimTransform, aimParent;
    public float force = 200;
    public float inaccuracy = 1.9f;
    public float shotsPerSecond = 1;
    public float shotsPerSecondMax = 16;
    public float speedIncreaseSeconds = 5f;
    [Range(0, 360)] public float rotation;

    private float shootingSpeedLerp = 0f;
    private Sequence shootSequence;

    public event Action<string> OnUpdatedCount;
    public event Action OnShoot;

    public void Setup()
    {
        UpdateRotation();
    }

	private void Start()
	{
        // Delayed so other controllers have time to set up first; tutorial levels 0 to 2 start
        // with no balls shown.
        DOVirtual.DelayedCall(.1f, () =>
        {
            if (GameController.Instance.isTutorial && LevelController.Instance.CurrentLevelIndex < 3)
                balls = 0;

            OnUpdatedCount?.Invoke(balls.ToString());
        });
    }

	private float DelayBetweenShots()
	{
		return 1f / Mathf.Lerp(shotsPerSecond, shotsPerSecondMax, shootingSpeedLerp);
	}

	void FixedUpdate()
    {
        if (!Application.isPlaying) return;

        // Fire rate ramps from shotsPerSecond to shotsPerSecondMax as time since the last shot
        // grows; with defaults, 2.5 s idle gives 8.5 shots per second.
        shootingSpeedLerp = Mathf.Clamp(Time.time - lastShotTime, 0, speedIncreaseSeconds) / speedIncreaseSeconds;

        if (CanShoot())
        {
            Shoot();
        }
    }

    private bool CanShoot()
    {
        return Time.time - lastShotTime >= DelayBetweenShots() && balls > 0;
    }

    void Shoot()
    {
        if (TrajectoryRenderer.Instance == null)
            return;

        var lightning = LightningManager.Instance;

        float inaccuracy = 0f;
        // The inspector inaccuracy is shadowed by zero, so shots always go straight; the force
        // used is twice the field.
        float force = this.force * 2;

        Transform tr = TrajectoryRenderer.Instance.Renderer.aim;

        // An active rocket effect fires from its controller instead, at 1.5 times the force, and
        // is used up by this shot.
        if (lightning.IsRocketParticlesActive())
        {
            tr = lightning.GetActiveController().transform;
            force *= 1.5f;
            lightning.StopParticle();
        }

        Vector3 dir = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * inaccuracy) * tr.forward;
        Ball ball = BallManager.Instance.Retrieve();
        ball.transform.position = tr.position;
        ball.transform.rotation = tr.rotation;
        ball.SetForce(dir * force);
        var col = ball.GetComponent<Collider>();
        col.enabled = false;
        // Only the latest sequence is kept, so a collider whose sequence is killed by a quicker
        // next shot is never switched back on.
        shootSequence.Kill();
        shootSequence = DOTween.Sequence();
        shootSequence.AppendInterval(BALL_ACTIVATION_DURATION).AppendCallback(() => col.enabled = true);
        ball.gameObject.SetActive(true);

        ConsumeBall();

        lastShotTime = Time.time;

        OnShoot?.Invoke();
    }

    void Update()
    {
        if (!Application.isPlaying)
            UpdateRotation();
    }

    private void ConsumeBall()
    {
        // Unlimited mode, logGestion and tutorial levels 0 to 2 do not use up balls.
        if (unlimitedBalls || GameController.Instance.logGestion) return;
            
        if (GameController.Instance.isTutorial && LevelController.Instance.CurrentLevelIndex < 3)
            return;

        balls--;

        OnUpdatedCount?.Invoke(balls.ToString());
        CanvasController.Instance.UpdateShootCountInfo();
    }

    public bool HasBalls()
    {
        return balls > 0;
    }

    void UpdateRotation()
    {
        aimTransform.localRotation = Quaternion.Euler(0, this.rotation, 0);
    }

    public Quaternion GetBodyRotation()
    {
        return transform.rotation;
    }

    void OnDrawGizmos()
    {
        Vector3 position = transform.position;
        Gizmos.DrawLine(position, position + transform.forward);
        Gizmos.DrawLine(position, position + transform.right);
    }
}
