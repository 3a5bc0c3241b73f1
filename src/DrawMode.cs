/// <summary>
/// Only GoldenBallsFortune and LuckyNumbers choose sprites in DrawnBallsPanel.
/// </summary>
public enum DrawMode
{
    GoldenBallsFortune,
    DailyReward,
    LuckyNumbers,
}
