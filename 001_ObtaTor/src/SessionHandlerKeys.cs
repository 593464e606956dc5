/// <summary>
/// Save keys read through PersistentData.
/// </summary>
public static class SessionHandlerKeys
{
    public const string COMBO_REWARD_COUNTER = "COMBO_REWARD_COUNTER";
}
