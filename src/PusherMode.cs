/// <summary>
/// Whether the pusher is moving forward to push or pulling back.
/// </summary>
public enum PusherMode
{
    Push,

    Retract
}
