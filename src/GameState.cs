/// <summary>
/// The screens and phases the game moves through, from the main menu to the draw records.
/// </summary>
public enum GameState
{
    MainMenu,

    GoldenBallsFortuneMenu,

    Draw,

    DrawResult,

    DrawResultMenu,

    DrawRecordsMenu,
}
