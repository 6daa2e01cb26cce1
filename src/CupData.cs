/*
 * Serializable state of one cup run: teams, the user's team and group, groups, play-off stages,
 * current match, features and statistics.
 */
using System;

[Serializable]
public class CupData
{
    public TeamModel[] AllTeams;

    public TeamModel UserTeam;

    public Match<TeamModel> CurrentMatch;

    public Group<TeamModel> UserTeamGroup;

    public Group<TeamModel>[] Groups;

    public PlayOffStage<TeamModel>[] PlayOffStages;

    public int CurrentPlayOffStage;

    public bool IsActive;
    
    public CupFeatures CupFeatures;
    
    public CupStatistics CupStatistics;
}
