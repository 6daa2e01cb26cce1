/*
 * Static helpers that pass a country to the wall, goalkeeper and stadium-flag singletons to set
 * uniforms and flags for a match.
 */
using UnityEngine;

public static class InMatchVisuals
{
    #region Stadium
    public static void SetWallTextures(Country country)
    {
        Wall.Share.SetWallUniform(country);
    }
    #endregion

    #region GoalKeepers
    public static void SetGoalkeeperTextures(Country country)
    {
        GoalKeeper.Share.SetUniform(country);
    }
    #endregion

    #region Flags
    /// <summary>
    /// Passes home and guest through to StadiumFlags.SetTeamFlags in the same order.
    /// </summary>
    public static void SetTeamFlagsTextures(Country homeTeam, Country guestTeam)
    {
        StadiumFlags.Instance.SetTeamFlags(homeTeam, guestTeam);
    }
    #endregion
}
