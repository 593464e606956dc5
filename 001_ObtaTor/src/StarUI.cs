/*
 * A star that flies from where it spawns toward the middle of the screen, plus a header star with
 * a radial meter. AnimateSpawnUI rolls a speed, depth and spin, then shrinks the star and sets
 * flying when the shrink ends. While flying with a flyTarget, Update steers it toward the viewport
 * centre with random jitter. On arrival it scales back in at a jittered spot, fires OnReachUI and
 * is destroyed. With no flyTarget, it drifts up and away and is destroyed. The meter part wraps a
 * StaticRadialVisualScript and punch animations on heStar.
 */
using System;
using UnityEngine;
using DG.Tweening; 

public class StarUI : MonoBehaviour
{
    public bool flying = false;

    /// <summary>
    /// Added to flySpeed for each second of flight, in both the fly and drift branches.
    /// </summary>
    public float flyAcceleration;
    float flySpeed = 10f;

    public Vector3 targetFlyPosition;

    /// <summary>
    /// Base camera depth of the fly goal; AnimateSpawnUI shifts it by up to 15 either way, giving
    /// 12 to 42.
    /// </summary>
    public const float FLY_CAM_Z_DISTANCE_UI = 27f;

    /// <summary>
    /// Taken from visual's scale in Awake, times any SetTargetScale factors, and applied to this
    /// transform on arrival.
    /// </summary>
    Vector3 originalScale;
    Camera cam;

    float flyCamZDistance;

    /// <summary>
    /// Only its null check is used: non-null selects the flight toward the screen centre, null the
    /// drift away.
    /// </summary>
    public Transform flyTarget = null;

    /// <summary>
    /// Either 1 or -1; sets the spin sense and which side the drift goal lies on.
    /// </summary>
    float rotDirection;
    float rotSpeedY;
    float rotSpeedZ;
    float rotY;
    float rotZ;

    public Action OnReachUI;

    public Transform visual;

    Vector2 offset;

    bool drifting;
    Vector3 driftGoal;
    
    protected void Awake()
    {        
        originalScale = visual.localScale;
    }

    /// <summary>
    /// Multiplies the stored scale rather than setting it, so calls compound: 0.5 twice gives a
    /// quarter. It must come after Awake, which sets the base.
    /// </summary>
    public void SetTargetScale(float scale = 1f)
    {
        originalScale *= scale;
    }

    protected void Update()
    {
        UpdateFlying();
    }


    void UpdateFlying()
    {
        if (flying)
        {            
            if (flyTarget != null)
            {
                // The goal is recomputed every frame as the viewport centre at flyCamZDistance in
                // front of cam. cam is only set in AnimateSpawnUI, so that has to run first.
                targetFlyPosition = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, flyCamZDistance));


                // A fresh ±70 jitter each frame makes the goal wobble; this local hides the offset
                // field.
                Vector2 offset = new Vector2(UnityEngine.Random.Range(-70f, 70f), UnityEngine.Random.Range(-70f, 70f));
                targetFlyPosition += new Vector3(offset.x, offset.y, 0f);

                transform.position = Vector3.MoveTowards(
                    transform.position, 
                    targetFlyPosition,
                    flySpeed * Time.deltaTime);

                flySpeed += flyAcceleration * Time.deltaTime;

                rotZ += rotSpeedZ * rotDirection * Time.deltaTime;
                rotY += rotSpeedY * rotDirection * Time.deltaTime;

                transform.eulerAngles = new Vector3(0f, rotY, rotZ);
                

                // The arrival radius is rerolled each frame between 40 and 60.
                if (Vector3.Distance(transform.position, targetFlyPosition) <= UnityEngine.Random.Range(40f, 60f))
                {
                    OnReachedUI();
                    // flying stays true, so from the next frame the drift branch moves the star
                    // while its scale-in runs.
                    flyTarget = null;
                }
            }
            else
            {                
                // The goal is fixed on the first drift frame, 80 sideways and 500 up from there;
                // the star is destroyed once it is within 5 of it.
                if (!drifting)
                {
                    driftGoal = new Vector3(transform.position.x + rotDirection * 80f, transform.position.y + 500f);
                    drifting = true;
                }
                transform.position = Vector3.MoveTowards(
                    transform.position, 
                    driftGoal,
                    flySpeed * Time.deltaTime);

                flySpeed += flyAcceleration * Time.deltaTime;
                
                rotZ += rotSpeedZ * rotDirection * Time.deltaTime;
                rotY += rotSpeedY * rotDirection * Time.deltaTime;

                transform.eulerAngles = new Vector3(0f, rotY, rotZ);
                

                if (Vector3.Distance(transform.position, driftGoal) <= 5)
                {                
                    Destroy(gameObject);
                }
            }
        }
    }

    void OnReachedUI()
    {
        // Clears the spin and zeroes the scale so the scale-in to originalScale starts from
        // nothing.
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.zero;

        offset = new Vector2(UnityEngine.Random.Range(-70f, 70f), UnityEngine.Random.Range(-70f, 70f));
        transform.position += new Vector3(offset.x, offset.y);
        
        
        transform.DOScale(originalScale, 0.8f).SetEase(Ease.OutBack)
            .SetLink(gameObject)
            .OnComplete(() =>
            {
                Destroy(gameObject);    
            });

        // OnReachUI fires right away, not when the scale-in ends.
        if (OnReachUI != null)
        {
            OnReachUI();
        }        
    }    

    public void AnimateSpawnUI()
    {
        // Starting speed is 12 to 16 units per second, raised by flyAcceleration over time.
        flySpeed = UnityEngine.Random.Range(12f, 16f);

        cam = Camera.main;

        flyCamZDistance = FLY_CAM_Z_DISTANCE_UI - UnityEngine.Random.Range(-15f, 15f);

        // The integer Range(0, 2) returns 0 or 1, so each spin direction has even odds.
        rotDirection = UnityEngine.Random.Range(0, 2) == 0f ? 1f : -1f;
        rotSpeedY = UnityEngine.Random.Range(5f, 10f);
        rotSpeedZ = UnityEngine.Random.Range(10f, 25f);
        rotY = 0f;
        rotZ = 0f;

        // Shrinks to zero over 0.5 s after a 0.3 s wait; flight begins only on completion.
        transform.DOScale(0f, 0.5f)
            .SetEase(Ease.InOutSine)
            .SetDelay(0.3f)
            .SetLink(gameObject)
            .OnComplete(OnFinishUISpawn);
            
    }

    void OnFinishUISpawn()
    {
        flying = true;
    }

    // ------------------------------ HEADER STAR METER ------------------------------
    // The level header's star (HeaderLevel.pStar) is a StarUI whose radial meter shows the
    // stars reached out of pActualFullValue.

    public StaticRadialVisualScript meter;
    public UnityEngine.UI.Image heStar;
    public Sprite completeSprite;
    public Sprite cleanSprite;
    public float pMinValue;
    public float pValue;

    /// <summary>
    /// Reads and writes meter.fullValue directly, so meter must be assigned.
    /// </summary>
    public float pActualFullValue
    {
        get { return meter.fullValue; }
        set { meter.fullValue = value; }
    }

    /// <summary>
    /// Handlers attach straight to meter.finished, so meter must be assigned before subscribing.
    /// </summary>
    public event Action<StaticRadialVisualScript, float> finished
    {
        add { meter.finished += value; }
        remove { meter.finished -= value; }
    }

    public StaticRadialVisualScript pMeter()
    {
        return meter;
    }

    DualAnimation _hiddenTween;

    /// <summary>
    /// Hides the star by scaling it from 1 to 0. Made per star on first use, so clones get their
    /// own.
    /// </summary>
    public DualAnimation hiddenTween
    {
        get
        {
            if (_hiddenTween == null)
            {
                _hiddenTween = new DualAnimation();
                _hiddenTween.Setup(transform as RectTransform, 0.25f, null);
                _hiddenTween.SetScriptBased(1f, 0f, null, null);
            }
            return _hiddenTween;
        }
    }

    /// <summary>
    /// A soft pulse of the star after delay, repeated without end when loop is set.
    /// </summary>
    public void PlayDefaultAnimation(float delay, bool loop)
    {
        // Stops any running tween on heStar where it is and resets its scale, so the pulse starts
        // from 1.
        heStar.transform.DOKill();
        heStar.transform.localScale = Vector3.one;
        Tween pulse = heStar.transform.DOPunchScale(Vector3.one * 0.1f, 0.5f, 1, 1f).SetDelay(delay);
        if (loop)
            pulse.SetLoops(-1, LoopType.Restart);
    }

    public void SetMeterDirectToMin()
    {
        meter.SetPercentFast(pMinValue);
    }

    /// <summary>
    /// Fills the meter to full at once, sets the complete sprite when one is given and the goal
    /// star colour, and punches the star if anim is set.
    /// </summary>
    public void DoComplete(bool anim)
    {
        meter.SetPercentFast(pActualFullValue);
        if (completeSprite != null)
            heStar.sprite = completeSprite;
        heStar.color = AssetTable.instance.goals.starColor;
        if (anim)
            PlayClosedAnimation(null);
    }

    /// <summary>
    /// Leaves the meter as it is; only resets the sprite, when one is given, and the colour to
    /// white.
    /// </summary>
    public void DoClean()
    {
        if (cleanSprite != null)
            heStar.sprite = cleanSprite;
        heStar.color = Color.white;
    }

    public void PlayDefaultBounceOnAnimation(Action onDone)
    {
        PlayPunch(0.2f, 0.3f, onDone);
    }

    public void PlayClosedAnimation(Action onDone)
    {
        PlayPunch(0.4f, 0.5f, onDone);
    }

    /// <summary>
    /// Bounce uses strength 0.2 over 0.3 s, closed uses 0.4 over 0.5 s. DOKill(true) first brings
    /// any running tween on heStar to its end.
    /// </summary>
    void PlayPunch(float strength, float duration, Action onDone)
    {
        heStar.transform.DOKill(true);
        heStar.transform.DOPunchScale(Vector3.one * strength, duration, 1, 1f).OnComplete(() =>
        {
            if (onDone != null)
                onDone();
        });
    }
}
