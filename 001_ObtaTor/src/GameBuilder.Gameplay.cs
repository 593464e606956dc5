using UnityEngine;

/// <summary>
/// The level templates and the ball prefab.
/// </summary>
public partial class GameBuilder
{
    private void Levels(LevelController levelController)
    {
        levelController.levelsData = ScriptableObject.CreateInstance<LevelsData>();
        // The third level has fewer balls than its bucket needs: it can only be lost (or skipped).
        levelController.levelsData.levels = new[] { MakeLevel("Level 1", 8, 6), MakeLevel("Level 2", 10, 8), MakeLevel("Level 3", 4, 6) };
        levelController.challengeLevels = ScriptableObject.CreateInstance<LevelsData>();
        levelController.challengeLevels.levels = new[] { MakeLevel("Boss 1", 8, 6, true) };
    }


    /// <summary>
    /// A level whose cannon points down into a bucket below it, with a ball destroyer under both.
    /// The liquid heights of the game's buckets are world heights, so the bucket stands at y 0.
    /// </summary>
    private Level MakeLevel(string name, int cannonBalls, int requiredBalls, bool challenge = false)
    {
        var level = Make(name, templates).AddComponent<Level>();
        level.challenge = challenge;
        level.transform.position = new Vector3(0, 0, 860);
        MakeCannon(level.transform, cannonBalls);
        MakeBucket(level.transform, requiredBalls);
        var floor = Make("Floor", level.transform);
        floor.transform.localPosition = new Vector3(0, -60, 0);
        var floorCollider = floor.AddComponent<BoxCollider>();
        floorCollider.isTrigger = true;
        floorCollider.size = new Vector3(400, 20, 400);
        floor.AddComponent<BallDestroyer>();
        return level;
    }

    private void MakeCannon(Transform level, int balls)
    {
        var cannonObject = Make("Cannon", level);
        cannonObject.transform.localPosition = new Vector3(0, 130, 0);
        cannonObject.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
        var cannon = cannonObject.AddComponent<Cannon>();
        cannon.balls = balls;
        cannon.aimTransform = Make("Aim", cannonObject.transform).transform;
        cannon.aimTransform.rotation = Quaternion.Euler(90, 0, 0);
    }

    private void MakeBucket(Transform level, int requiredBalls)
    {
        var bucketObject = Make("Bucket", level);
        var bucket = bucketObject.AddComponent<Bucket>();
        bucket.requiredBalls = requiredBalls;
        bucket.liquidLevel = 100;
        bucket.liquidRenderer = Make("Liquid", bucketObject.transform).AddComponent<MeshRenderer>();
        bucket.liquidRenderer.transform.localPosition = new Vector3(0, 100, 0);
        bucket.waterPs = Make("Water", bucketObject.transform).AddComponent<ParticleSystem>();
        bucket.filledContainer = Make("Filled", bucketObject.transform);
        bucket.visual = bucketObject.transform;
        var trigger = Make("Trigger", bucketObject.transform);
        var box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 57.5f, 0);
        box.size = new Vector3(4, 135, 4);
        trigger.AddComponent<Rigidbody>().isKinematic = true;
        trigger.AddComponent<BucketTriggerArea>();
    }

    private GameObject MakeBallPrefab()
    {
        var ball = Make("Ball", templates);
        ball.layer = 10;
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        ball.AddComponent<Ball>().rb = body;
        var visual = Make("Visual", ball.transform).AddComponent<BallVisual>();
        visual.mr = visual.gameObject.AddComponent<MeshRenderer>();
        visual.mf = visual.gameObject.AddComponent<MeshFilter>();
        return ball;
    }
}
