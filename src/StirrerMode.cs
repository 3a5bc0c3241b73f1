/// <summary>
/// The stirrer's state: stopped, or turning at low or high speed.
/// </summary>
public enum StirrerMode
{
    Stop,

    LowSpeed,

    HighSpeed
}
