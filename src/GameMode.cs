/// <summary>
/// The game's four modes, one value each, from Cup to Endless.
/// </summary>
public enum GameMode
{
    Cup,
    Leage,
    Friendly,
    Endless
}
