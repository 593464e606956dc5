/*
 * Drives a single physics ball: it randomizes its size and spin on creation, spins around its
 * latest contact while touching non-bucket colliders or after entering a fan trigger, and accepts
 * velocity, force and axis overrides from other scripts. Buckets call EnteredBucket and
 * LeftBucket, which set insideBucket and the liquid height the ball compares its own height
 * against. FixedUpdate tracks how long the height has stayed still. Once the ball idles near that
 * height for idleCheckDuration seconds, it shrinks away through a tween and is destroyed, and
 * OnDestroy reports the loss to the current level.
 */
using UnityEngine;
using DG.Tweening;

public class Ball : MonoBehaviour
{
    private const float COLLISION_SOUND_MIN_IMPULSE = 0.5f;
    /// <summary>
    /// Colliders on this layer neither set the contact point nor enable spinning.
    /// </summary>
    private const int LAYER_BUCKET_COLLIDERS = 13;

    [Header("Local Refs")]
    public Rigidbody rb;

    public Vector2 sizeRange = new Vector2(0.6f, 0.8f);

    public bool insideBucket = false;

    public enum BallVelocityChange
    {
        None,
        Bucket
    }

    /// <summary>
    /// Set by bucket trigger areas while the ball is inside them.
    /// </summary>
    public BallVelocityChange VelocityChange = BallVelocityChange.None;

    public BallStat stat = new BallStat();

    private bool selfDestroying = false;

    private float lastY;
    private float unchangedYTimer = 0;
    /// <summary>
    /// Height compared against in CanSelfDestroy; replaced by the bucket's liquid offset when the
    /// ball enters a Bucket.
    /// </summary>
    private float liquidLevel = 75f;
    private float idleCheckDuration = 2f;

    private Vector3 rotation = new Vector3(0f, 0f, 360f);
    private float rotationDirection;
    private float rotationStrength = 560f;
    private float rotationDuration = 1.2f;
    private bool rotenabled = false;

    private Vector3 refRotation;
    private Vector3 lastRotate;

    private Vector3 contactPoint;

    private void Awake()
    {
        if (!rb)
            rb = GetComponent<Rigidbody>();

        // Size and spin are randomized only for non-kinematic bodies.
        if (!rb.isKinematic)
        {
            RandomizeRotation();
            RandomizeSize();
        }

        // Runs after RandomizeRotation, so this value replaces the random one that method stores.
        rotationDirection = MiscExtensions.GetRandomSign();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != LAYER_BUCKET_COLLIDERS)
        {
            contactPoint = collision.transform.position;
            rotenabled = true;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.layer != LAYER_BUCKET_COLLIDERS)
        {
            contactPoint = collision.transform.position;
            rotenabled = true;
        }
    }

    /// <summary>
    /// Leaving any collider, the bucket layer included, stops the spin.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        rotenabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<Fan>())
        {
            rotenabled = true;
        }
    }

    private void RandomizeRotation()
    {
        rotationDirection = UnityEngine.Random.Range(0f, 1f);

        float x = UnityEngine.Random.Range(0f, 1f);
        float y = UnityEngine.Random.Range(0f, 1f);

        rotation = new Vector3(x, y, 0f);

        rotationStrength = UnityEngine.Random.Range(360f, 760f);
        rotationDuration = UnityEngine.Random.Range(.5f, 1.5f);
    }

    private void RandomizeSize()
    {
        float s = UnityEngine.Random.Range(sizeRange.x, sizeRange.y);
        transform.localScale = new Vector3(s, s, s);
    }

    /// <summary>
    /// Zeroes linear and angular velocity and straightens the rotation; SetVelocity and SetForce
    /// start from this state.
    /// </summary>
    public void Reset()
    {
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
    }

    public void SetVelocity(Vector3 vel)
    {
        Reset();

        rb.velocity = vel;
        RandomizeRotation();
        rotenabled = true;
    }

    public void SetForce(Vector3 force)
    {
        // Reset first, like SetVelocity, then push with a force applied on the next physics step.
        Reset();

        rb.AddForce(force);
        RandomizeRotation();
        rotenabled = true;
    }

    /// <summary>
    /// Replaces only the x component, keeping y and z.
    /// </summary>
    public void ControlVelocityX(float x)
    {
        Vector3 v = rb.velocity;
        v.x = x;
        rb.velocity = v;
    }

    public void ControlVelocityZ(float z)
    {
        Vector3 v = rb.velocity;
        v.z = z;
        rb.velocity = v;
    }

    public void DestroyBall()
    {
        // A ball already shrinking away is left to its own tween.
        if (!selfDestroying)
            Destroy();
    }

    private void FixedUpdate()
    {
        if (selfDestroying)
            return;

        if (CanSelfDestroy())
            Destroy();

        if (rotenabled)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so the ball turns 100 degrees
            // per second about its contact point.
            transform.RotateAround(contactPoint, contactPoint - transform.position, 100 * Time.deltaTime);
        }

        float y = transform.position.y;
        // Changes between 0.01 and 0.2 neither reset nor advance the timer; a step of 0.05 leaves
        // it as it was.
        float deltaY = Mathf.Abs(y - lastY);

        // Record every significant Y movement
        if (deltaY > 0.2f)
            unchangedYTimer = 0f;

        // Increment timer if Y stays basically the same
        else if (deltaY < 0.01f)
            unchangedYTimer += Time.deltaTime;

        // Update last recorded Y for next frame
        lastY = y;
    }

    /// <summary>
    /// Setting selfDestroying first stops FixedUpdate and DestroyBall from starting a second
    /// shrink; the object is removed 0.15 s later, when the scale tween completes.
    /// </summary>
    private void Destroy()
    {
        selfDestroying = true;

        transform.rotation = Quaternion.identity;
        transform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InBack).OnComplete(()=>Destroy(gameObject));
    }

    private void OnDestroy()
    {
        if (StaticHelper.levelController != null && StaticHelper.levelController.currentLevel != null)
        {
            // Only reported while a level is loaded.
            StaticHelper.levelController.currentLevel.OnBallDestroyed(this);
        }

        // Stops any tween still running on the transform so it does not outlive the object.
        transform.DOKill();
    }

    public void UnlockZ()
    {
        // Clears only the Z freeze bit, leaving the other constraints as they are.
        rb.constraints &= ~RigidbodyConstraints.FreezePositionZ;
    }

    public void LockZ()
    {
        rb.constraints |= RigidbodyConstraints.FreezePositionZ;
    }

    /// <summary>
    /// Only a Bucket has liquid, so other bucket kinds keep the previous level; the size is
    /// re-rolled on every entry.
    /// </summary>
    public void EnteredBucket(BucketBase bucket)
    {
        if (bucket is Bucket liquidBucket)
            liquidLevel = liquidBucket.GetCurrentLiquidLevelVerticalOffset();
        insideBucket = true;
        RandomizeSize();
    }

    public void LeftBucket()
    {
        insideBucket = false;
    }

    private bool CanSelfDestroy()
    {
        // lastY still holds the previous step's height here; with level 75, any value from 74.5 to
        // 75.5 qualifies once the height has stayed put for idleCheckDuration seconds.
        if (Mathf.Abs(lastY - liquidLevel) < 0.5f && unchangedYTimer >= idleCheckDuration) return true;
        return false;
    }
}
