/*
 * Represents one fixture between two teams and settles it. SimulateMatch decides Result from the
 * team levels or takes a given result, then HandleMatchResult updates both teams' match, win,
 * draw, loss and point totals. Result is read from the home side's view, and ReverseMatchResult
 * converts it to the guest side's view. A new match starts at None.
 */
using System;
using UnityEngine;

[Serializable]
public class Match<T> where T : TeamModel
{
    #region FIELDS AND PROPERTIES
    
    #region Public Constants

    public const int TeamsInMatch = 2;

    #endregion

    public T HomeTeam { get; set; }
    public T GuestTeam { get; set; }
    public MatchResult Result { get; set; }

    #endregion

    public Match(T homeTeam, T guestTeam)
    {
        HomeTeam = homeTeam;
        GuestTeam = guestTeam;
        Result = MatchResult.None;
    }

    #region MatchSimulate

    /// <summary>
    /// Each overload writes to both TeamModels, so calling one twice counts the match twice.
    /// </summary>
    public void SimulateMatch()
    {
        GenerateMatchResult(HomeTeam, GuestTeam);
        HandleMatchResult();
    }

    public void SimulateMatch(bool inPlayOff)
    {
        GenerateMatchResult(HomeTeam, GuestTeam, inPlayOff);
        HandleMatchResult();
    }

    /// <summary>
    /// Passing None throws in HandleMatchResult, after Result has already been set to None.
    /// </summary>
    public void SimulateMatch(MatchResult matchResult)
    {
        Result = matchResult;
        HandleMatchResult();
    }

    /// <summary>
    /// A higher level wins, a lower level loses and equal levels draw, before the adjustment in
    /// RandomizeExistingResult.
    /// </summary>
    private void GenerateMatchResult(T homeTeam, T guestTeam)
    {
        MatchResult result;
        var homeTeamLevel = homeTeam.Level;
        var guestTeamLevel = guestTeam.Level;

        if (homeTeamLevel > guestTeamLevel)
        {
            result = MatchResult.Won;

        }
        else
        {
            result = homeTeamLevel < guestTeamLevel
                ? MatchResult.Lose
                : MatchResult.Draw;
        }
        
        RandomizeExistingResult(homeTeam, guestTeam, result);
    }

    /// <summary>
    /// Clamps both levels to 0..2. If the result's integer value equals the clamped guest level,
    /// Result becomes the clamped home level cast to MatchResult; otherwise the result is kept. For
    /// example, a guest level of 5 clamps to 2, so a result whose value is 2 is replaced by the
    /// home level's clamped value.
    /// </summary>
    private void RandomizeExistingResult(T homeTeam, T guestTeam, MatchResult result)
    {
        Result = (MatchResult)((int) result == Mathf.Clamp(guestTeam.Level, 0, 2)
            ? Mathf.Clamp(homeTeam.Level, 0, 2)
            : (int) result);
    }

    /// <summary>
    /// Unlike the group version, equal levels give Lose, so this path starts from Won or Lose only.
    /// </summary>
    private void GenerateMatchResult(T homeTeam, T guestTeam, bool inPlayOffMode)
    {
        var result = homeTeam.Level > guestTeam.Level
            ? MatchResult.Won
            : MatchResult.Lose;

        RandomizeExistingResult(homeTeam, guestTeam, result);
    }

    #endregion

    #region GroupStageMatchResult

    /// <summary>
    /// Won and Lose give the winner WinPoints, and Draw gives both teams DrawPoints. None or any
    /// other value throws, so an unplayed match changes no counters.
    /// </summary>
    private void HandleMatchResult()
    {
        switch (Result)
        {
            case MatchResult.Won:
                HandleVictory(HomeTeam);
                HandleDefeat(GuestTeam);
                break;
            case MatchResult.Lose:
                HandleVictory(GuestTeam);
                HandleDefeat(HomeTeam);
                break;
            case MatchResult.Draw:
                HandleTeamDraw(HomeTeam);
                HandleTeamDraw(GuestTeam);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static void HandleVictory(T team)
    {
        team.Points += CupParameters.WinPoints;
        team.Matches++;
        team.Won++;
    }

    private static void HandleDefeat(T team)
    {
        team.Matches++;
        team.Lose++;
    }

    private static void HandleTeamDraw(T team)
    {
        team.Matches ++;
        team.Points += CupParameters.DrawPoints;
        team.Draw ++;
    }

    #endregion

    #region Revers Match Result

    /// <summary>
    /// None returns None; Draw is symmetric and stays Draw.
    /// </summary>
    public static MatchResult ReverseMatchResult(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                return MatchResult.Lose;
            case MatchResult.Lose:
                return MatchResult.Won;
            case MatchResult.Draw:
                return MatchResult.Draw;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }

        return MatchResult.None;
    }

    #endregion
}
