/// <summary>
/// The side the pusher pushes toward, left or right.
/// </summary>
public enum PusherPushDirection
{
    Left,

    Right,
}
