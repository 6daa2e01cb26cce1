/*
 * Sets the stadium's two flag renderers to the two teams' countries, loading each texture from
 * Resources by country name; other scripts reach it through Instance, set in Awake.
 */
using UnityEngine;

/// <summary>
/// The stadium's flags of the two teams of the match.
/// </summary>
public class StadiumFlags : MonoBehaviour
{
    public static StadiumFlags Instance;

    [SerializeField]
    private Renderer _homeTeamFlag;

    [SerializeField]
    private Renderer _guestTeamFlag;

    void Awake()
    {
        Instance = this;
    }

    public void SetTeamFlags(Country homeTeam, Country guestTeam)
    {
        SetFlag(_homeTeamFlag, homeTeam);
        SetFlag(_guestTeamFlag, guestTeam);
    }

    private static void SetFlag(Renderer flag, Country country)
    {
        // The country value's name picks the asset under Flags, so each Country needs a matching
        // texture there.
        flag.material.mainTexture = (Texture2D)Resources.Load("Flags/" + country);
    }
}
