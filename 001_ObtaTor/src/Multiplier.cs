/// <summary>
/// Price multiplier label of the discount offer: the full price is shown as the discounted
/// price times n, so Get(2) gives 2 ("$1.99 2x").
/// </summary>
public static class Multiplier
{
    public static int Get(int n)
    {
        return n;
    }
}
