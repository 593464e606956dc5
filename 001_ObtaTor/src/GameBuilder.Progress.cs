using UnityEngine;

/// <summary>
/// The progress controllers (keys, bosses, unlocks) with their data, and the progress panels.
/// </summary>
public partial class GameBuilder
{
    private void ProgressControllers()
    {
        var progress = Make("Progress", root, false);
        progress.AddComponent<KeyController>();
        var boss = ScriptableObject.CreateInstance<BossData>();
        boss.name = "boss1";
        boss.title = "Boss";
        progress.AddComponent<ChallengeController>().bosses = new[] { boss };
        var unlocks = progress.AddComponent<UnlockController>();
        unlocks.balls = ScriptableObject.CreateInstance<UnlockListBalls>();
        var ball = ScriptableObject.CreateInstance<BallVisualData>();
        ball.id = "ball0";
        unlocks.balls.starting = ball;
        unlocks.balls.pages = new UnlockPage[0];
        unlocks.balls.firstUnlocks = new FirstUnlocks[0];
        unlocks.cannons = ScriptableObject.CreateInstance<UnlockListCannon>();
        var cannon0 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon0.id = "cannon0";
        var cannon1 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon1.id = "cannon1";
        cannon1.visualPrefab = Make("CannonModel", templates);
        cannon1.visualPrefab.AddComponent<MeshRenderer>();
        unlocks.cannons.starting = cannon0;
        unlocks.cannons.pages = new[] { new UnlockPage { id = "cannons", type = UnlockPageType.Random, visuals = new VisualData[] { cannon0, cannon1 }, values = new int[] { 0, 0 } } };
        unlocks.cannons.firstUnlocks = new FirstUnlocks[0];
        progress.SetActive(true);
    }

    private void ProgressPanels(Transform canvas, UIDirector director)
    {
    }
}
