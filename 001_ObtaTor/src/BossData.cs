using UnityEngine;

[CreateAssetMenu(fileName = "Boss Data", menuName = "(Custom)/Boss Data")]
public class BossData : ScriptableObject
{
    public string title;
    public GameObject prefab;
    public Sprite sprite;
    public Gradient BossColors;

    /// <summary>
    /// Ball count multiplier of the boss's buckets.
    /// </summary>
    public float ballMultiplier = 1f;
    /// <summary>
    /// The boss is picked for a set only while this is below the set's par level limit.
    /// </summary>
    public int parLevel;
    /// <summary>
    /// Counters kept on the asset for the session; they are not saved.
    /// </summary>
    public int giveUpCount;
    public int completedAmount;
    /// <summary>
    /// Name of the boss's world, shown under its name.
    /// </summary>
    public string world;

    /// <summary>
    /// The boss's save key is its asset name.
    /// </summary>
    public string id
    {
        get { return name; }
    }

    [Button]
    public void Apply()
    {
        // The title follows the asset name and falls back to "Boss" when the name is empty.
        title = name;
        if (string.IsNullOrEmpty(title))
            title = "Boss";
    }
}
