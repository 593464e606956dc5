using UnityEngine;

[CreateAssetMenu(fileName = "Boss Data", menuName = "(Custom)/Boss Data")]
public class BossData : ScriptableObject
{
    public string title;
    public GameObject prefab;
    public Sprite sprite;
    public Gradient BossColors;

    [Button]
    public void Apply()
    {
        // The title follows the asset name and falls back to "Boss" when the name is empty.
        title = name;
        if (string.IsNullOrEmpty(title))
            title = "Boss";
    }
}
