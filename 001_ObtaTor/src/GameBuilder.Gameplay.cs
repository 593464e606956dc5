/*
 * Builds the level templates and the ball prefab in code, setting each component's fields as an
 * inspector would. Levels first makes the three counter prefabs held in the shared fields, because
 * MakeCannon, Plain and Playground read them. It then fills the regular and the challenge level
 * lists. Every level starts from MakeLevel, which adds the cannon and the floor, and gets a bucket
 * from MakeBucket. Box, Piece and Station place parts by local x and y, always at z 0, and some
 * fields are filled through Set with the field's name given as text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level templates and the ball prefab. The game's levels are built at its own scale: buckets
/// stand at y 0, cannons drop balls from y 130. Nothing stops a ball here, so none settles at its
/// bucket's liquid height: balls fall through the buckets, whose triggers reach into the floor, and
/// vanish there. Level 2 also holds the obstacles (each under a BallSpawner: key Space), the
/// controllables, a hidden key and the decor; the boss level a key in the balls' path.
/// </summary>
public partial class GameBuilder
{
    /// <summary>
    /// These stay null until Levels makes them. A level built earlier would get a cannon counter
    /// with no prefab, and its bucket would get no counter at all.
    /// </summary>
    private GameObject shotsCount, neededCount, monsterCount;

    private void Levels(LevelController levelController)
    {
        // The counter container goes on StaticHelper before any counter exists.
        StaticHelper.countInfos = Rect("CountInfos", root);
        // Made before the level list below, because Plain, MakeCannon and Playground read these
        // fields.
        shotsCount = CountPrefab("Shots");
        neededCount = CountPrefab("Needed");
        monsterCount = CountPrefab("Monster");
        // The monster counter gets a Basic and a Golden child, each with a Fill image. The Find
        // below depends on the name "Golden" given here: a renamed child would make Find return
        // null and throw.
        foreach (var look in new[] { "Basic", "Golden" })
            Img("Fill", Rect(look, monsterCount.transform).transform);
        monsterCount.transform.Find("Golden").gameObject.AddComponent<CanvasGroup>();
        // Level 1 has 8 balls for 6 needed and the playground 10 for 8, so each leaves two spare
        // shots.
        levelController.levelsData = ScriptableObject.CreateInstance<LevelsData>();
        // The third level has fewer balls than its bucket needs: it can only be lost (or skipped).
        levelController.levelsData.levels = new[] { Plain("Level 1", 8, 6), Playground(), Plain("Level 3", 4, 6) };
        // The boss level goes in a list of its own, apart from the regular levels.
        levelController.challengeLevels = ScriptableObject.CreateInstance<LevelsData>();
        levelController.challengeLevels.levels = new[] { Boss() };
    }

    /// <summary>
    /// A template under templates with a Text label and a Checkmark child; counters built later
    /// receive it as their prefab.
    /// </summary>
    private GameObject CountPrefab(string name)
    {
        var count = Rect(name, templates).gameObject;
        Label("Text", count.transform);
        Rect("Checkmark", count.transform);
        return count;
    }

    private Level MakeLevel(string name, int cannonBalls, bool challenge = false)
    {
        var level = Make(name, templates, false).AddComponent<Level>();
        level.challenge = challenge;
        // Every level template shares this one position.
        level.transform.position = new Vector3(0, 0, 932);
        MakeCannon(level.transform, cannonBalls);
        // Box first makes the floor a 400-unit trigger cube at local y -60. The size is then
        // flattened to 400 by 20 by 400, so it spans y -70 to -50 under the whole level, where the
        // BallDestroyer sits.
        var floor = Box(Make("Floor", level.transform), 0, -60, 400);
        floor.size = new Vector3(400, 20, 400);
        floor.gameObject.AddComponent<BallDestroyer>();
        return level;
    }

    /// <summary>A level whose cannon drops its balls into a liquid bucket right below it.</summary>
    private Level Plain(string name, int cannonBalls, int requiredBalls)
    {
        var level = MakeLevel(name, cannonBalls);
        var bucket = MakeBucket<Bucket>(level.transform, requiredBalls, neededCount);
        // Matches the Liquid child's local y of 100, set just below.
        bucket.liquidLevel = 100;
        bucket.liquidRenderer = Make("Liquid", bucket.transform).AddComponent<MeshRenderer>();
        bucket.liquidRenderer.transform.localPosition = new Vector3(0, 100, 0);
        bucket.waterPs = Make("Water", bucket.transform).AddComponent<ParticleSystem>();
        bucket.filledContainer = Make("Filled", bucket.transform);
        return level;
    }

    private void MakeCannon(Transform level, int balls)
    {
        var cannonObject = Make("Cannon", level);
        // The cannon's 8-unit box at y 130 is switched back to a solid collider, unlike the
        // trigger boxes elsewhere.
        Box(cannonObject, 0, 130, 8).isTrigger = false;
        var cannon = cannonObject.AddComponent<Cannon>();
        cannon.balls = balls;
        cannon.aimTransform = Make("Aim", cannonObject.transform).transform;
        // Euler(90, 0, 0) turns the aim's forward axis (+z) to point straight down (-y), toward
        // the bucket under the cannon.
        cannon.aimTransform.rotation = Quaternion.Euler(90, 0, 0);
        Make("Visual", cannonObject.transform).AddComponent<CannonVisual>();
        Counter<CountInfo>(cannonObject.transform, shotsCount);
    }

    private T MakeBucket<T>(Transform level, int requiredBalls, GameObject count) where T : BucketBase
    {
        // The visual child is named after the bucket type, for example "MonsterBucket Visual".
        var bucket = Make("Bucket", level).AddComponent<T>();
        bucket.requiredBalls = requiredBalls;
        bucket.visual = Make(typeof(T).Name + " Visual", bucket.transform).transform;
        bucket.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // Box makes a 4-unit cube at local y 32.5, and its height then becomes 185. It spans y -60
        // to 125 relative to the bucket, so with the floor's top at -50 it reaches 10 units into
        // the floor.
        var trigger = Box(Make("Trigger", bucket.transform), 0, 32.5f, 4);
        trigger.size = new Vector3(4, 185, 4);
        // Kinematic, so the trigger's Rigidbody is not moved by gravity or by the balls.
        trigger.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        trigger.gameObject.AddComponent<BucketTriggerArea>();
        // Unity's bool conversion of the GameObject skips the counter when count is null.
        // Playground and Boss pass null and add a counter of their own type instead.
        if (count) Counter<CountInfo>(bucket.transform, count);
        return bucket;
    }

    /// <summary>A counter under a zero-size HUD rect of its owner, as the game's world-space canvases held them.</summary>
    private static T Counter<T>(Transform owner, GameObject prefab) where T : CountInfo
    {
        // The info object sits two levels down, at owner/HUD/Info.
        var info = Rect("Info", Rect("HUD", owner)).gameObject.AddComponent<T>();
        // May be null, as it is for the boss counter.
        info.prefab = prefab;
        return info;
    }

    /// <summary>A box collider (a trigger by default) at local x, y of a new or given object.</summary>
    private static BoxCollider Box(GameObject owner, float x, float y, float size)
    {
        // This moves the owner object itself, not the collider's center. Callers that need another
        // shape overwrite size afterwards.
        owner.transform.localPosition = new Vector3(x, y, 0);
        var box = owner.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = Vector3.one * size;
        return box;
    }

    private static T Piece<T>(string name, Transform parent, float x, float y) where T : Component
    {
        // Used with Rigidbody as T too; the new piece then is the body itself.
        var piece = Make(name, parent);
        piece.transform.localPosition = new Vector3(x, y, 0);
        return piece.AddComponent<T>();
    }

    /// <summary>An obstacle 10 below a BallSpawner that drops a ball on it.</summary>
    private static T Station<T>(Transform level, float x) where T : Component
    {
        // Names follow the type, for example "Portal Spawner" above "Portal". The 4-unit obstacle
        // box spans y 98 to 102.
        Piece<BallSpawner>(typeof(T).Name + " Spawner", level, x, 110);
        return Box(Make(typeof(T).Name, level), x, 100, 4).gameObject.AddComponent<T>();
    }

    private Level Playground()
    {
        var level = MakeLevel("Level 2", 10);
        var t = level.transform;
        // MakeBucket gets null here, so it adds no plain counter; a MonsterCountInfo built from
        // monsterCount takes its place.
        var monster = MakeBucket<MonsterBucket>(t, 8, null);
        Counter<MonsterCountInfo>(monster.transform, monsterCount);
        Set(monster, "particleBallKill", Make("Kill", monster.transform, false).AddComponent<ParticleSystem>());
        foreach (var part in new[] { "particlesOnFilled", "particlesOnBallEnter", "particlesOnExplode" })
            Set(monster, part, Make(part, monster.transform, false));

        // The entry portal stands with the other stations, and the exit is a 4-unit box at x 0, y
        // 140. Each portal's outPortal is the other one.
        var portal = Station<Portal>(t, -35);
        portal.outPortal = Box(Make("Portal Out", t), 0, 140, 4).gameObject.AddComponent<Portal>();
        portal.outPortal.outPortal = portal;
        // The stations run from x -35 to 42, 7 apart, all at y 100 under spawners at y 110.
        Station<JumpPad>(t, -28);
        var killer = Station<BallKiller>(t, -21);
        killer.particles = killer.gameObject.AddComponent<ParticleSystem>();
        killer.hitSfx = MakeSound("ballKiller");
        Station<Fan>(t, 21).force = 400;
        Station<Boost>(t, 28).amount = 50;
        Station<BallZLocker>(t, 35).enableGravity = true;
        Station<BallZUnlocker>(t, 42).disableGravity = true;

        // The four controllables stand in a row at y 40: Slider at x -25, Arc at -12, Paddle at 12
        // and Flipper at 25. Each has a kinematic Rigidbody child as its target.
        var move = Piece<ControllableMove>("Slider", t, -25, 40);
        (move.target = Piece<Rigidbody>("Target", move.transform, 0, 0)).isKinematic = true;
        move.touchCollider = move.gameObject.AddComponent<SphereCollider>();
        move.touchVisual = Make("Touch", move.transform).transform;
        // The arc's target starts at local x 4, equal to the radius of 4, so it begins on the
        // arc's circle.
        var arc = Piece<ControllableAngleMove>("Arc", t, -12, 40);
        arc.radius = 4;
        (arc.target = Piece<Rigidbody>("Target", arc.transform, 4, 0)).isKinematic = true;
        Make("NearestPoint", arc.target.transform);
        arc.touchCollider = arc.gameObject.AddComponent<SphereCollider>();
        arc.touchVisual = Make("Touch", arc.transform).transform;
        var rotate = Piece<ControllableRotate>("Paddle", t, 12, 40);
        rotate.canRandomize = true;
        rotate.rotationPerSecond = 100;
        Rotator(rotate, rotate.target = Piece<Rigidbody>("Target", rotate.transform, 0, 0));
        var snapped = Piece<ControllableSnappedRotate>("Flipper", t, 25, 40);
        snapped.rotationValue = 90;
        Rotator(snapped, snapped.target = Piece<Rigidbody>("Target", snapped.transform, 0, 0));

        // The key at (-12, 10) and the trajectory preview at (12, 10) sit between the
        // controllables and the decor. The preview has 3 markers 0.5 apart, and their prefab is
        // kept under templates.
        var key = Piece<Key>("Key", t, -12, 10);
        Make("Visual", key.transform);
        var preview = Piece<BallTrajectoryPreview>("Trajectory", t, 12, 10);
        preview.numObjects = 3;
        preview.spacing = 0.5f;
        preview.objectPrefab = Make("Marker", templates);
        Decor(Make("Decor", t).transform);
        return level;
    }

    /// <summary>The parts ControllableRotate and ControllableSnappedRotate share (same field names).</summary>
    private static void Rotator(Controllable piece, Rigidbody target)
    {
        // The same setup serves ControllableRotate and ControllableSnappedRotate. Set fills
        // visual, touchVisual and rotateIcon by name on either one.
        target.isKinematic = true;
        piece.gameObject.AddComponent<SphereCollider>().radius = 3;
        foreach (var part in new[] { "visual", "touchVisual", "rotateIcon" })
            Set(piece, part, Make(part, piece.transform).transform);
    }

    private void Decor(Transform decor)
    {
        // The decor row sits at y -25 in the level, with pieces from x -30 to 30, 6 apart.
        decor.localPosition = new Vector3(0, -25, 0);
        Piece<ConstantRotation>("Spinner", decor, -30, 0).rotation = new Vector3(0, 0, 90);
        var hover = Piece<ConstantHover>("Hover", decor, -24, 0);
        hover.magnitude = 2;
        hover.amplitude = 1;
        // Two scale steps of 0.5 s each: first to double size, then back to normal size.
        Piece<ObjectAnimation>("Pulse", decor, -18, 0).anims = new[] {
            new ObjectAnimation.AnimEntry { action = ObjectAnimation.AnimAction.Scale, duration = 0.5f, value = Vector3.one * 2 },
            new ObjectAnimation.AnimEntry { action = ObjectAnimation.AnimAction.Scale, duration = 0.5f, value = Vector3.one } };
        Piece<Rigidbody>("Lift", decor, -12, 0).isKinematic = true;
        // Find fetches by name the Lift object made on the line above. Its two 1 s moves go 5 up
        // to (-12, 5, 0) and back to its own start at (-12, 0, 0).
        var lift = decor.Find("Lift").gameObject.AddComponent<RigidbodyAnimation>();
        lift.autoStart = true;
        lift.anims = new[] {
            new RigidbodyAnimation.AnimEntry { action = RigidbodyAnimation.AnimAction.LocalMove, duration = 1, value = new Vector3(-12, 5, 0) },
            new RigidbodyAnimation.AnimEntry { action = RigidbodyAnimation.AnimAction.LocalMove, duration = 1, value = new Vector3(-12, 0, 0) } };
        // Two DestroyWhenEmpty pieces: Husk has no children, and Holder has one child, Kept.
        Piece<DestroyWhenEmpty>("Husk", decor, -6, 0);
        Make("Kept", Piece<DestroyWhenEmpty>("Holder", decor, 0, 0).transform);
        // The LineScaler's center is stretched 4 along x, with Left and Right children under the
        // center.
        var line = Piece<LineScaler>("Line", decor, 6, 0);
        var center = Make("Center", line.transform).transform;
        center.localScale = new Vector3(4, 1, 1);
        Set(line, "center", center);
        Set(line, "left", Make("Left", center).transform);
        Set(line, "right", Make("Right", center).transform);
        // The BoxScaler's center is stretched 2 along y and has one tip.
        var box = Piece<BoxScaler>("Box", decor, 12, 0);
        Set(box, "center", Make("Center", box.transform).transform);
        box.transform.Find("Center").localScale = new Vector3(1, 2, 1);
        Set(box, "tips", new[] { Make("Tip", box.transform).transform });
        // The compensator's own object is stretched 2 along x; its target is the Label child.
        var squash = Piece<ScaleCompensator>("Squash", decor, 18, 0);
        squash.transform.localScale = new Vector3(2, 1, 1);
        Set(squash, "target", Make("Label", squash.transform).transform);
        // The tiles are stretched 3 along x, while originalScale stays one.
        var tiles = Piece<MeshRenderer>("Tiles", decor, 24, 0);
        tiles.sharedMaterial = new Material(Shader.Find("Standard"));
        tiles.transform.localScale = new Vector3(3, 1, 1);
        Set(tiles.gameObject.AddComponent<TilingAdjuster>(), "originalScale", Vector3.one);
        var skin = Piece<MeshRenderer>("Skin", decor, 30, 0);
        skin.sharedMaterial = new Material(Shader.Find("Standard"));
        skin.gameObject.AddComponent<RandomizeTexture>().textures = new[] { new Texture2D(2, 2), new Texture2D(2, 2) };
    }

    private Level Boss()
    {
        // 12 balls against a ChallengeBucket that needs 6, with the challenge flag set.
        var level = MakeLevel("Boss 1", 12, true);
        var boss = MakeBucket<ChallengeBucket>(level.transform, 6, null);
        boss.ps = Make("Hit", boss.transform).AddComponent<ParticleSystem>();
        boss.ballKillParticles = Make("Kill", boss.transform, false).AddComponent<ParticleSystem>();
        boss.ballKillParticles.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // No prefab; the boss counter's fill, badge image and Multiplier label are built in place.
        var info = Counter<ChallengeCountInfo>(boss.transform, null);
        Set(info, "fill", Img("Fill", info.transform));
        Set(info, "image", Img("Image", Rect("Badge", info.transform)));
        Set(info, "countText", Label("Multiplier", info.transform));
        // A 6-unit trigger at x 0, spanning y 102 to 108, straight below the cannon at y 130.
        var key = Box(Make("Key", level.transform), 0, 105, 6).gameObject.AddComponent<Key>();
        key.flyAcceleration = 1000;
        Make("Visual", key.transform);
        return level;
    }

    private GameObject MakeBallPrefab()
    {
        var ball = Make("Ball", templates);
        // The ball uses layer 10 and a 0.5-radius sphere collider. Ball.rb points at the Rigidbody
        // on the same object.
        ball.layer = 10;
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        ball.AddComponent<Ball>().rb = body;
        var visual = Make("Visual", ball.transform).AddComponent<BallVisual>();
        visual.mr = visual.gameObject.AddComponent<MeshRenderer>();
        visual.mr.sharedMaterial = new Material(Shader.Find("Standard"));
        visual.mf = visual.gameObject.AddComponent<MeshFilter>();
        return ball;
    }
}
