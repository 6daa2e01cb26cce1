/// <summary>
/// What GameManager and the match ask of a mode: the cup, the league, the friendly and the endless
/// match.
/// </summary>
public interface ICompetition
{
    bool IsActive { get; }
    CompetitionFeatures Features { get; }
    CompetitionStatistics Statistics { get; }
    TeamModel UserTeamModel { get; }
    Match<TeamModel> CurrentUserMatch { get; }

    void Activate();
    void Deactivate();
    void SaveCurrentMatchResult(MatchResult matchResult);
    void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics);
    void DeleteCompetition();
    void SetCompetitionResult(TournamentResult tournamentResult);
    void SaveCompetitionFeatures();
}
