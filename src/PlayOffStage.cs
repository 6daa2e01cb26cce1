/*
 * Builds a play-off round from a team list. Consecutive teams are paired into matches, either in
 * the given order or, in random mode, in the order returned by Shuffle. The matches are created
 * once, in the constructor.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayOffStage<T> where T : TeamModel
{
    #region FIELDS AND PROPERTIES

    private readonly T[] _teams;
    private readonly bool _generateRandomMatches;
    public Match<T>[] Matches { get; set; }

    #endregion

    public PlayOffStage(T[] teams, bool useRandomMode)
    {
        _teams = teams;
        _generateRandomMatches = useRandomMode;
        Matches  = GetGeneratedMatches();
    }
    
    #region Match Creation

    private Match<T>[] GetGeneratedMatches()
    {
        return CreateMatches(_generateRandomMatches ? GetShuffledTeams() : _teams);
    }

    /// <summary>
    /// Pairs index 2k with 2k+1, so 16 teams give 8 matches; with an odd count, the last team gets
    /// no match.
    /// </summary>
    private static Match<T>[] CreateMatches(IList<T> teams)
    {
        var matches = new Match<T>[teams.Count / Match<T>.TeamsInMatch];

        for (var matchIndex = 0; matchIndex < teams.Count / Match<T>.TeamsInMatch; matchIndex++)
        {
            matches[matchIndex] = new Match<T>(teams[matchIndex * Match<T>.TeamsInMatch],
                teams[matchIndex * Match<T>.TeamsInMatch + 1]);
        }

        return matches;
    }

    #endregion

    /// <summary>
    /// Creates a new System.Random with default seeding on each call.
    /// </summary>
    private T[] GetShuffledTeams()
    {
        return (new Random()).Shuffle(_teams);
    }
}
