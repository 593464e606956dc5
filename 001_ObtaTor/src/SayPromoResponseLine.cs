using System;

/// <summary>
/// One line of a SayPromoResponse (the promo server's reply). No field of it is read.
/// </summary>
[Serializable]
class SayPromoResponseLine
{
}
