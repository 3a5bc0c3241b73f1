/// <summary>
/// Places where the manual camera can point: the centre or one of the two ball machines.
/// </summary>
public enum ManualCameraTarget
{
    Center,

    MainBallsMachine,

    ThunderballMachine
}
