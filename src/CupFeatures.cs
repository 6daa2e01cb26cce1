/*
 * Serializable cup configuration on top of CompetitionFeatures: group size and count, teams
 * advancing per group, play-off stage count, unlock flag and price, and last result.
 */
using System;

[Serializable]
public class CupFeatures : CompetitionFeatures
{
    public int MaxTeamLevel;

    public int TeamsInGroupCount;

    public int GroupsCount;

    public int TeamsInGroupToPlayOffCount;

    public int PlayOffStagesCount;

    public TournamentResult LasTournamentResult;

    public bool IsUnlocked;

    public int PriceToUnlock;

    /// <summary>
    /// Leaves this class's fields at their default values.
    /// </summary>
    public CupFeatures()
    {
        
    }
    
    /// <summary>
    /// Runs the base copy constructor, then copies each field declared here, and also re-assigns
    /// inherited TournamentType and Reward.
    /// </summary>
    public CupFeatures(CupFeatures competitionFeatures) : base(competitionFeatures)
    {
        TournamentType = competitionFeatures.TournamentType;
        MaxTeamLevel = competitionFeatures.MaxTeamLevel;
        TeamsInGroupCount = competitionFeatures.TeamsInGroupCount;
        GroupsCount = competitionFeatures.GroupsCount;
        TeamsInGroupToPlayOffCount = competitionFeatures.TeamsInGroupToPlayOffCount;
        PlayOffStagesCount = competitionFeatures.PlayOffStagesCount;
        LasTournamentResult = competitionFeatures.LasTournamentResult;
        IsUnlocked = competitionFeatures.IsUnlocked;
        PriceToUnlock = competitionFeatures.PriceToUnlock;
        Reward = competitionFeatures.Reward;
    }
}
