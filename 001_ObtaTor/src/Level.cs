using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;
using UnityEngine;

public class Level : MonoBehaviour {
    // Editor Setup //
    public bool challenge;
    [Range(0,6)] public float camOffset;
    [UnityEngine.TextArea(5, 3)] [UnityEngine.Space] public string comments;
    // Looks this level forces; null keeps the player's choice
    public VisualPreset visual;
    public CannonVisualData cannonVisual;

    // Private Fields //     
	private const float FAIL_CHECK_INTERVAL = 0.1f;
    
    // Stars
    private int stars;
    private int ballsForStars;
    private int[] requiredBallsForStars;
    public event Action<int> OnStarGained;
    
    private bool finished = false;

    private Transform environment;
    private Cannon[] cannons;
    private BucketBase[] buckets;
    private HashSet<Ball> balls;
    
    // Cache Booleans
    private bool[] failChecks;
    // Fail check index is the fail-check that's going to be done this fail check interval
    // It's cyled every interval, like so: [0][1][2][0]
    private int failCheckIndex;
    private float failCheckAccumulator = 0;
    private bool dontCheckFinish;
    
    // Requirements of a winning level: all buckets must be filled, and
    // all balls must be cleared.
    private float doneButtonTriggerTime;
    private bool doneButtonAppeared; 
    private bool allBucketsFilled;

    private void Awake() {
        // This reads the Range bounds by reflection so the warning follows any change to the
        // attribute.
        RangeAttribute r = (RangeAttribute)GetType().GetField("camOffset").GetCustomAttributes(typeof(RangeAttribute), false)[0];
        if (camOffset > r.max || camOffset < r.min)
            Debug.LogWarning(
                "Level \"" + name + "\" has its difficulty set to a value unsupported by the level difficulty indicator.",
                this);
    }

    private void Update() {
        // Once finished, Update does nothing more, so LevelDone below runs each frame only until
        // then.
        if (finished) return;
        if (CheckHasWonLevel()) {
            if (!doneButtonAppeared) {
                UpdateDoneButton();
            }

            LevelController.Instance.LevelCompleted();
        }

        // checks the fail checks more efficiently
        failCheckAccumulator += Time.deltaTime;
        // The accumulator keeps only the remainder past the interval, so a long frame arms at most
        // one fail check and the leftover time carries into the next tick.
        if (failCheckAccumulator > FAIL_CHECK_INTERVAL) {
            failChecks[failCheckIndex] = true;
            failCheckIndex = (failCheckIndex + 1) % failChecks.Length;
            failCheckAccumulator %= FAIL_CHECK_INTERVAL;
        }

        // Fail cond not reached
        if (dontCheckFinish) return;

        // Finishing is only tested once every slot has been armed since the last CheckFinish,
        // which spreads the cost over several frames.
        if (AreAllFailChecksTrue()) {
            CheckFinish();
        }
    }
   
    
    private void UpdateDoneButton() {
        // only if the level is set to display the done button
        if (LevelController.Instance.displayDoneButton) {
            doneButtonAppeared = true;
            doneButtonTriggerTime = Time.realtimeSinceStartup; // done button time triggered
            UIDirector.instance.gameplay.ShowDoneButton();
        } else {
            doneButtonAppeared = false;
        }
    }
    public void Setup() {
        environment = GameObject.Find("Environment").transform;

        cannons = this.transform.GetComponentsInDirectChildren<Cannon>();
        buckets = this.transform.GetComponentsInDirectChildren<BucketBase>();
        this.balls = new HashSet<Ball>();

        // Failsafe - randomize controllables if they tried to enter
        // normal play without randomizing them first.
        if (!LevelController.Instance.debuggingLevels)
        if ((AreAllCannonsEmpty() || GetCannons().All(c => !c.HasBalls()))
             && GetComponentsInChildren<Controllable>().All(c => !c.finished)) {
            RandomizeControllables();
        }
        
        this.CalculateRequiredBallForStars();
        this.SetupStars();

        // Two of three checks start armed, so the first finish check can run one interval after
        // the third slot is set; CheckFinish clears all three, so later checks wait for three more
        // intervals.
        failChecks = new bool[] {true,true,false};
    }

    public bool IsChallenge() {
        return challenge;
    }

    private void SetupStars() {
        // You don't get stars on the first level
        if (LevelController.Instance.data.levelIndex + 1 == 1) return;
        stars = 3;
    }

    private void OnAllBucketsFilled() {
        allBucketsFilled = true;

        // Setting this last stops Update and lets CheckFinish keep finish checks off.
        finished = true;
    }
    
    public int GetTotalRequiredBallsForStars() {
        // Index 3, the Star3 slot, is the total shown as star progress; with no star buckets it is 0.
        return requiredBallsForStars[3];
    }

    public int GetStarInt() {
        return stars;
    }
    
    private void CalculateRequiredBallForStars() {
        // No level has star buckets, so every slot stays 0.
        requiredBallsForStars = new int[4];
    }

    public void AddBall(Ball ball) {
        balls.Add(ball);
    }
    
    public Cannon[] GetCannons() {
        return cannons;
    }
    
    public BucketBase[] GetBuckets() {
        return buckets;
    }
    
    public bool IsFinished() {
        return finished;
    }

    [Button]
    public void RandomizeControllables() {
        // Controllables of the level, sliders excepted
        IEnumerable<Controllable> controllables =
            from controllable in GetComponentsInChildren<Controllable>() 
                where 
                    controllable.canRandomize && 
                    !controllable.finished && 
                    (controllable as ControllableMove) == null
                select controllable;
        
        foreach (var controllable in controllables) {
            controllable.Randomize();
        }
    }
    
    private void CheckFinish() {
        if (CheckHasWonLevel() && !finished) {
            OnAllBucketsFilled();
        }
        // Failed: the cannons are out of balls, none is still flying and a bucket is not full.
        if (!finished && cannons.All(c => !c.HasBalls()) && AreAllBallsDestroyed() && !AreAllBucketsFilled()) {
            finished = true;
            LevelController.Instance.LevelFailed();
        }
        
        // Once the level is finished, later Update calls stop testing the finish; while unfinished
        // the checks re-arm and run again.
        dontCheckFinish = finished;
        for (int i = 0; i < failChecks.Length; ++i) {
            failChecks[i] = false;
        }
    }
    
    private bool CheckHasWonLevel() {
        bool won = AreAllBucketsFilled() && AreAllBallsDestroyed();
        if (IsChallenge()) {
            // In challenge mode the usual test is replaced: balls still flying do not count (as in
            // AreAllBallsDestroyed), only the buckets are checked.
            won = AreAllBucketsFilled();
        }
        return won;
    }

    public void FinishLevelPrematurely() {
        CheckFinish();
    }

    public bool AreAllBucketsFilled() {
        // An empty bucket list counts as filled, so a level without buckets can be won on the ball
        // rule alone.
        return allBucketsFilled || buckets.Length == 0 || buckets.All(b => b.IsFilled());
    }
    
    private bool AreAllBallsDestroyed() {
        return balls.Count == 0 || balls.Count==0 || IsChallenge() || balls.All(b => b.insideBucket);
    }

    public bool AreAllCannonsEmpty() {
        // Without balls this is true even when there are no cannons; otherwise every cannon must
        // be empty and at least one must exist.
        return balls.Count == 0 || cannons.All(c => !c.HasBalls()) && cannons.Length != 0;
    }

    public int GetRemainingBallsInCannons() {
        int amount = 0;
        foreach (var cannon in cannons) {
            amount += cannon.balls;
        }
        return amount;
    }

    public void OnBallDestroyed(Ball ball) {
        balls.Remove(ball);
    }

    public void DestroyAllObjects() {
        // A copy is looped over because destroying a ball can remove it from the set through
        // OnBallDestroyed.
        foreach (var ball in balls.ToList()) {
            ball.DestroyBall();
        }
        
        foreach (var bucket in buckets) {
            bucket.balls.Clear();
        }
    }

    private bool AreAllFailChecksTrue() {
        foreach (var failCheck in failChecks) {
            if (!failCheck) {
                return false;
            }
        }
        return true;
    }

    private void OnDrawGizmos() {
        if (Camera.main==null)  return;
        
        var trans = Camera.main.transform;
        
        // if this isn't set up, it gives a giant empty gizmo, which is
        // uninformative
        Gizmos.DrawWireCube(Vector3.zero,Vector3.one/4);

        float vertAngle = Camera.main.fieldOfView;
        float horAngle = HorizontalFOV(vertAngle);
        // plus direction into screen is + X
        
        // Make the line vectors distancing by scanning across the x axis
        Vector3 upVec   = trans.TransformVector(Vector3.right * Mathf.Cos((180-vertAngle)/360 * Mathf.PI) + Vector3.up * Mathf.Sin((180-vertAngle)/360 * Mathf.PI));
        Vector3 downVec = trans.TransformVector(Vector3.right * Mathf.Cos((180+vertAngle)/360 * Mathf.PI) + Vector3.up * Mathf.Sin((180+vertAngle)/360 * Mathf.PI));
        Vector3 leftVec = trans.TransformVector(Vector3.right * Mathf.Cos((180-horAngle)/360 * Mathf.PI) + Vector3.forward * Mathf.Sin((180-horAngle)/360 * Mathf.PI));
        Vector3 ritVec  = trans.TransformVector(Vector3.right * Mathf.Cos((180+horAngle)/360 * Mathf.PI) + Vector3.forward * Mathf.Sin((180+horAngle)/360 * Mathf.PI));

        // Find intersecting point with the y=8 plane
        Vector3 planeUp    = RayIntersectPlane(trans.position, upVec, new Vector3(0, 8, 0), Vector3.up);
        Vector3 planeDown  = RayIntersectPlane(trans.position, downVec, new Vector3(0, 8, 0), Vector3.up);
        Vector3 planeRight = RayIntersectPlane(trans.position, ritVec, new Vector3(0, 8, 0), Vector3.up);
        Vector3 planeLeft  = RayIntersectPlane(trans.position, leftVec, new Vector3(0, 8, 0), Vector3.up);
        Vector3 planeInCorners = RayIntersectPlane(trans.position, trans.forward, new Vector3(0, 8, 0), Vector3.up);

        // Draw it all
        Gizmos.color = Color.cyan;  // Up

        Gizmos.DrawLine(trans.position, planeUp);

        Gizmos.color = Color.magenta;   // Down
        Gizmos.DrawLine(trans.position, planeDown);

        Gizmos.color = Color.yellow;    // Right
        Gizmos.DrawLine(trans.position, planeRight);

        Gizmos.color = Color.green;     // Left
        Gizmos.DrawLine(trans.position, planeLeft);

        Gizmos.color = Color.blue;      // In Corners
        Gizmos.DrawLine(trans.position, planeInCorners);

        // Draw Y=8 plane lines
        Bounds levelBounds = transform.GetTotalBounds();
        Vector3 center = levelBounds.center;
        Vector3 extent = levelBounds.extents;
        // Each extent is scaled by 1/√3, so the corners sit inside the bounds.
        extent = Vector3.Scale(extent, (Vector3.right + Vector3.up + Vector3.forward).normalized);

        Vector3 A = center + extent;
        Vector3 B = center + new Vector3(-extent.x, 0, extent.z);
        Vector3 C = center - extent;
        Vector3 D = center - new Vector3(-extent.x, 0, extent.z);

        Vector3 AA = GetPlanePoint(A, trans.up);
        Vector3 BB = GetPlanePoint(B, trans.up);
        Vector3 CC = GetPlanePoint(C, trans.up);
        Vector3 DD = GetPlanePoint(D, trans.up);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(AA, BB);
        Gizmos.DrawLine(BB, CC);
        Gizmos.DrawLine(CC, DD);
        Gizmos.DrawLine(DD, AA);
    }

    private Vector3 GetPlanePoint(Vector3 rayPoint, Vector3 rayVector) {
        return RayIntersectPlane(rayPoint, rayVector, new Vector3(0, 8, 0), Vector3.up);
    }

    private Vector3 RayIntersectPlane(Vector3 rayPoint, Vector3 rayVector, Vector3 planePoint, Vector3 planeNormal) {
        Vector3 w = rayPoint - planePoint;
        // This is undefined when the ray runs parallel to the plane (the dot product is zero), and
        // a negative s gives a point behind the ray origin.
        float s = Vector3.Dot(-planeNormal, w) / Vector3.Dot(planeNormal, rayVector);
        return rayPoint + s * rayVector;
    }

    private float HorizontalFOV(float verticalFov) {
        // ratio of width/height
        float aspectRatio = 3f/2;
        
        float temp = Mathf.Tan(Mathf.PI / 180 * verticalFov / 2) * aspectRatio;
        temp = Mathf.Atan(temp);
        temp =  (180 / Mathf.PI) * (temp * 2);

        return temp;
     
    }

    private float VerticalFOV(float horizontalFov) {
        
        // ratio of height/width
        float inverseAspectRatio = 2f/3;

        float temp = Mathf.Tan(Mathf.PI / 180 * horizontalFov / 2) * inverseAspectRatio;
        temp = Mathf.Atan(temp);
        temp =  (180 / Mathf.PI) * (temp * 2);

        return temp;
    }
    
    [Button]
    public void PrintLevelInfo() {
        Debug.Log(GetLevelInfo(), this);
    }


    [Button]
    public void DebugRequiredBallsAmounts() {
        Debug.Log(string.Join(", ", requiredBallsForStars), this);
    }

    public string GetLevelInfo() {
        string difficulty =
            "Hard is Not Implemented";
        return "Level is " + difficulty + " (" + camOffset + " stars). ";
    }

    /// <summary>
    /// A level has won if AreAllBucketsFilled and AreAllBallsDestroyed
    /// If all is not met, it should log some messages for you to get information about the level.
    /// </summary>
    /// <returns></returns>
    public bool IsValid () {
        if (AreAllBucketsFilled() && AreAllBallsDestroyed()) {
            return true;
        }

        string errorMessage = "Level \"" + gameObject.name + "\"";

        if (AreAllBallsDestroyed() == false) {
            errorMessage += "\n  A_BallsDestroyed Failed. " + balls.Count + " balls left outside cannon.";
        }

        if (AreAllBucketsFilled() == false) {
            errorMessage += "\n  A_BucketsFilled Failed.";

            foreach (BucketBase b in buckets) {
                // Only unfilled exact Bucket instances list their missing counts; every other bucket,
                // filled or not, gets the generic line.
                if (b.IsFilled() == false && b.GetType() == typeof(Bucket)) {
                    Bucket bucket = (Bucket)b;
                    int missing = bucket.requiredBalls - bucket.balls.Count;
                    errorMessage += "\n\t" + missing + "x " + bucket.name + " is missing.";

                } else if (b.IsFilled() == false) {
                    errorMessage += "\n  A bucket (name missing)";
                }
            }
        }

        Debug.LogWarning(errorMessage, gameObject);
        return false;
    }
}
