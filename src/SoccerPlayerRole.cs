/// <summary>
/// The three roles a soccer player can take during play.
/// </summary>
public enum SoccerPlayerRole
{
    Kicking,
    Moving,
    Walling
}
