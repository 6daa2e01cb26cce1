/// <summary>
/// The name of a value is the team's display name and its name in the tournament lists.
/// </summary>
public enum Country
{
    Argentina,
    Australia,
    Belgium,
    Brazil,
    Cameroon,
    Chile,
    Colombia,
    CostaRica,
    Croatia,
    Denmark,
    Egypt,
    England,
    France,
    Germany,
    Ghana,
    Iceland,
    Iran,
    Italy,
    Japan,
    Korea,
    Mexico,
    Morocco,
    Netherlands,
    Nigeria,
    Poland,
    Portugal,
    Russia,
    Senegal,
    Serbia,
    Spain,
    Sweden,
    Uruguay
}
