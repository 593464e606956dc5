/*
 * Fires pooled balls from the aim transform, at a rate that rises the longer the cannon has gone
 * without firing. Each shot draws one ball from the count, except with unlimited balls or in the
 * early tutorial levels. FixedUpdate refreshes the rate factor and fires whenever CanShoot allows,
 * and the static FireAllCannons uses the same check. Each ball's collider stays off for a second
 * after launch, and the new count and the shot are then reported through the two events. In edit
 * mode the rotation field is applied to the aim every frame.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Lean.Touch;

[ExecuteInEditMode]
[SelectionBase]
public class Cannon : Controllable
{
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
        // After a 0.1 s delay, the first three levels played before the tutorial ends force the
        // count to zero. In every case listeners then get the count as text.
        DOVirtual.DelayedCall(.1f, () =>
        {
            if (!LevelController.Instance.tutorialEnded && LevelController.Instance.data.levelIndex < 3)
                balls = 0;

            OnUpdatedCount?.Invoke(balls.ToString());
        });
    }

	/// <summary>
	/// Gives the seconds needed since the last shot. With shotsPerSecond 1, max 16 and
	/// speedIncreaseSeconds 5, the factor is t/5, so the rate is 1 + 3t. A shot is allowed once t ≥
	/// 1/(1 + 3t), which is about 0.43 s.
	/// </summary>
	private float DelayBetweenShots()
	{
		return 1f / Mathf.Lerp(shotsPerSecond, shotsPerSecondMax, shootingSpeedLerp);
	}

	void FixedUpdate()
    {
        if (!Application.isPlaying) return;

        // The factor grows from 0 right after a shot to 1 once speedIncreaseSeconds have passed.
        // CanShoot and FireAllCannons read the value computed here.
        shootingSpeedLerp = Mathf.Clamp(Time.time - lastShotTime, 0, speedIncreaseSeconds) / speedIncreaseSeconds;

        if (CanShoot())
        {
            Shoot();
        }
    }

    private bool CanShoot()
    {
        // Both the delay and a positive ball count are needed, so a cannon set to zero balls never
        // fires.
        return Time.time - lastShotTime >= DelayBetweenShots() && balls > 0;
    }

    /// <summary>
    /// Fires one ball from every cannon in the scene that is ready to shoot.
    /// </summary>
    public static void FireAllCannons()
    {
        foreach (Cannon cannon in FindObjectsOfType<Cannon>())
        {
            if (cannon.CanShoot())
                cannon.Shoot();
        }
    }

    void Shoot()
    {
        if (aimTransform == null)
            return;

        // The spread is zero here and the force field is doubled, so every ball leaves straight
        // along the aim's forward axis.
        float inaccuracy = 0f;
        float force = this.force * 2;

        Transform tr = aimTransform;

        Vector3 dir = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * inaccuracy) * tr.forward;
        Ball ball = GameController.Instance.RetrieveBall();
        ball.transform.position = tr.position;
        ball.transform.rotation = tr.rotation;
        ball.SetForce(dir * force);
        var col = ball.GetComponent<Collider>();
        // The ball cannot collide for BALL_ACTIVATION_DURATION seconds. The callback checks that
        // the collider still exists before turning it back on.
        col.enabled = false;
        // Each shot keeps its own sequence, so every ball's collider comes back on after the delay
        // even when the next shot is quicker.
        shootSequence = DOTween.Sequence();
        shootSequence.AppendInterval(BALL_ACTIVATION_DURATION).AppendCallback(() => { if (col) col.enabled = true; });
        // The ball is placed and given its force before it is activated.
        ball.gameObject.SetActive(true);

        ConsumeBall();

        lastShotTime = Time.time;

        OnShoot?.Invoke();
    }

    void Update()
    {
        // Outside play mode the rotation slider is previewed on the aim continuously.
        if (!Application.isPlaying)
            UpdateRotation();
    }

    private void ConsumeBall()
    {
        // Unlimited settings, or the first three levels before the tutorial ends, skip both the
        // decrement and the count event.
        if (unlimitedBalls || (StaticHelper.debugUI != null && StaticHelper.debugUI.values.unlimitedBalls)) return;
            
        if (!LevelController.Instance.tutorialEnded && LevelController.Instance.data.levelIndex < 3)
            return;

        balls--;

        OnUpdatedCount?.Invoke(balls.ToString());
    }

    public bool HasBalls()
    {
        return balls > 0;
    }

    void UpdateRotation()
    {
        // Only the aim's local yaw is set, in degrees from the rotation field.
        aimTransform.localRotation = Quaternion.Euler(0, this.rotation, 0);
    }

    public Quaternion GetBodyRotation()
    {
        return transform.rotation;
    }

    void OnDrawGizmos()
    {
        Vector3 position = transform.position;
        // Draws one-unit lines along the cannon's forward and right axes.
        Gizmos.DrawLine(position, position + transform.forward);
        Gizmos.DrawLine(position, position + transform.right);
    }
}
