using System;

/// <summary>
/// Per-ball state read when a ball lands in a MonsterBucket.
/// </summary>
[Serializable]
public class BallStat
{
    public bool isGolden = false;
    public int counter = 0;
}
