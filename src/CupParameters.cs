/// <summary>
/// Fixed cup rules: four teams per group, three points per win, one per draw.
/// </summary>
public static class CupParameters
{
    public const int TeamsInGroup = 4;
    public const int WinPoints = 3;
    public const int DrawPoints = 1;
}
