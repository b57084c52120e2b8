/// <summary>
/// Values of Global.gameStyle. Challenge mode is 3; the scripts write that one as a number.
/// </summary>
public static class GameStyle
{
    public const int STORY = 1;
}
