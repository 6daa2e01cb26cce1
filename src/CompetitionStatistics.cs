/*
 * Serializable base holding per-competition shot, goal, save and match counters.
 */
using System;

[Serializable]
public abstract class CompetitionStatistics
{
    public int Shots;
    public int Missed;
    public int OnTarget;

    public int Goals;
    public int Saves;

    public int Matches;

    protected CompetitionStatistics() { }
}
