/// <summary>
/// Whether the rack door is being opened or closed.
/// </summary>
public enum RackDoorMode
{
    Open,

    Close
}
