/*
 * Pairs each team in the group with every other one to build its matches, and gives the group a
 * random letter from A to H. Sorting reorders the teams array in place and leaves the matches as
 * they were built.
 */
using System;
using UnityEngine;

[Serializable]
public class Group<T> where T : TeamModel
{
    readonly Match<T>[] _matches;
    readonly T[] _teams;
    readonly char[] _groupChars = new[] {'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H'};

    public Group(T[] teams, int teamsInGroup)
    {
        _teams = teams;
        // Must follow the _teams assignment, since match generation reads it.
        _matches = GetGeneratedMatches(teamsInGroup);
        GroupChar = _groupChars[UnityEngine.Random.Range(0, _groupChars.Length)];
    }

    public T[] Teams { get { return _teams; } }
    public Match<T>[] Matches { get { return _matches; } }
    public char GroupChar { get; private set; }

    public Match<T>[] GetGeneratedMatches(int teamsInGroup)
    {
        var matches = new Match<T>[GetNumberOfMatchesInGroup(teamsInGroup)];
        var m = 0;
        for (var i = 0; i < teamsInGroup; i++)
        {
            for (var j = i + 1; j < teamsInGroup; j++)
            {
                matches[m++] = new Match<T>(_teams[i], _teams[j]);
            }
        }
        return matches;
    }

    public void Sort()
    {
        // Sorts in place with T's default comparison.
        Array.Sort(Teams);
    }

    public Group<T> GetSortedInstance()
    {
        Sort();
        return this;
    }

	private long GetNumberOfMatchesInGroup(int teamsInGroup)
    {
        // Counts unordered pairs as n!/((n-2)!·2!); for 4 teams, 24/2/2 = 6 matches.
        return MathUtility.Factorial(teamsInGroup) / MathUtility.Factorial(teamsInGroup - 2) / MathUtility.Factorial(2);
    }
}
