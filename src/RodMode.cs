/// <summary>
/// Whether the rod is extending or retracting.
/// </summary>
public enum RodMode
{
    Extend,

    Retract
}
