/*
 * Scene singleton that exposes the ICompetition members for the endless mode. Features and
 * Statistics are assigned from outside, while the user team and current match can only be set by
 * this class.
 */
using UnityEngine;

public class EndlessMatch : MonoBehaviour, ICompetition
{
    public bool IsActive { get; private set; }

    public CompetitionFeatures Features { get; set; }

    public CompetitionStatistics Statistics { get; set; }

    public TeamModel UserTeamModel { get; private set; }

    public Match<TeamModel> CurrentUserMatch { get; private set; }

    public static EndlessMatch Instance;

    public void Activate()
    {
        
    }

    public void Deactivate()
    {
        
    }

    /// <summary>
    /// The first instance claims Instance; any later copy destroys its whole GameObject and leaves
    /// Instance pointing at the first.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    public void SaveCurrentMatchResult(MatchResult matchResult)
    {
        
    }

    public void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        
    }

    public void DeleteCompetition()
    {
        
    }

    public void SetCompetitionResult(TournamentResult tournamentResult)
    {
        
    }

    public void SaveCompetitionFeatures()
    {
        
    }
}
