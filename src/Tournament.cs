/// <summary>
/// The cups in the order of the cup list; TournamentsStorage.UnlockCupFeature takes the number.
/// </summary>
public enum Tournament
{
    Amateur,
    Advanced,
    SemiPro,
    Pro,
    Star,
    SuperStar,
    Legend,
    WorldCup
}
