/// <summary>
/// Declared from the highest tier down; MainSceneManager walks them from last to first and picks
/// the prize effect at each one's index.
/// </summary>
public enum GoldenBallsFortunePrizeType
{
    First,

    Second,

    Third,

    Fourth,

    Fifth,

    Sixth,

    Seventh,

    Eighth,

    Ninth,
}
