/*
 * Sets up a one-off match between two teams picked at random from a team list in Resources, and
 * keeps the last match outcome in PlayerPrefs. PrepareFriendlyMatch runs fixed steps: load names
 * and models, pick the user team and then the opponent, build the Match from both, and copy
 * difficulty values into the shared features object. Activate only raises the static
 * OnFriendlyMatchStarted event. One Instance is kept per scene.
 */
using System;
using UnityEngine;

public class FriendlyMatch : MonoBehaviour, ICompetition
{
    private const string FriendlyTeamsListFileName = "TournamentTeamsList/Friendly";

    private const string LastMatchResultKey = "FRIENDLY_RESULT";

    public static FriendlyMatch Instance;

    [SerializeField] private FriendlyMatchView _friendlyMatchView;

    private TeamModel[] _allTeamModels;

    private TeamModel _userTeamModel;
    private TeamModel _opponentTeamModel;

    private Match<TeamModel> _currentUserMatch;

    /// <summary>
    /// Read only at the end of PrepareFriendlyMatch, so SetMatchDifficulty must be called before it
    /// to affect the next match.
    /// </summary>
    [SerializeField] private FriendlyMatchDifficulty _matchDifficulty = FriendlyMatchDifficulty.Medium;
    private FriendlyMatchFeatures _friendlyMatchFeatures = new FriendlyMatchFeatures();

    public bool IsActive { get; private set; }
    
    public TeamModel UserTeamModel { get { return _userTeamModel; } }

    public TeamModel OpponenTeamModel { get { return _opponentTeamModel; } }

    public Match<TeamModel> CurrentUserMatch { get { return _currentUserMatch; } }

    /// <summary>
    /// Always returns the same features object, which PrepareFriendlyMatch fills with team names
    /// and difficulty values.
    /// </summary>
    public CompetitionFeatures Features
    {
        get { return _friendlyMatchFeatures; }
    }

    public CompetitionStatistics Statistics { get; set; }

    public static event Action OnFriendlyMatchStarted;

    public void Activate()
    {
        if (OnFriendlyMatchStarted != null)
        {
            OnFriendlyMatchStarted();
        }
    }

    public void Deactivate()
    {
        
    }

    public void SetMatchDifficulty(FriendlyMatchDifficulty matchDifficulty)
    {
        _matchDifficulty = matchDifficulty;
    }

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

    public void PrepareFriendlyMatch()
    {
        LoadTeams();
        SetUserTeam();
        SetOpponentTeam();
        CreateMatch();
        SetMatchDifficultyParameters();
    }

    private void LoadTeams()
    {
        _friendlyMatchFeatures.CompetitionTeams = GetTeamsList();
        // Team models are looked up by the names just stored, so CompetitionTeams must be set
        // before this call.
        _allTeamModels = TeamsDataStorage.GetRequiredTeamModels(_friendlyMatchFeatures.CompetitionTeams);
    }

    private static string[] GetTeamsList()
    {
        var teamsList = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(FriendlyTeamsListFileName).text;
        // Names are separated by line breaks or spaces; with StringSplitOptions.None, doubled
        // separators or a trailing newline produce empty names.
        return teamsList.Split(new[] { "\r\n", "\n", " " }, StringSplitOptions.None);
    }

    private void CreateMatch()
    {
        _currentUserMatch = new Match<TeamModel>(_userTeamModel, _opponentTeamModel);
    }

    private void SetUserTeam()
    {
        // Random.Range with int bounds excludes the upper bound, so the index stays within 0 to
        // Length - 1.
        _userTeamModel = _allTeamModels[UnityEngine.Random.Range(0, _allTeamModels.Length)];
    }

    private void SetOpponentTeam()
    {
        _opponentTeamModel = _allTeamModels[UnityEngine.Random.Range(0, _allTeamModels.Length)];
    }

    private void SetMatchDifficultyParameters()
    {
        // The enum's integer value indexes both tables, e.g. value 1 gives factor 2.2 and
        // half-level maximum 0.3.
        _friendlyMatchFeatures.TeamDifficultyFactor = FriendlyMatchParameters.TeamDifficultyFactors[(int)_matchDifficulty];
        _friendlyMatchFeatures.HalfLevelMaximum = FriendlyMatchParameters.HalfLevelMaximums[(int)_matchDifficulty];
    }

    public void SaveCurrentMatchResult(MatchResult matchResult)
    {
        PlayerPrefs.SetInt(LastMatchResultKey, (int)matchResult);
    }

    private MatchResult GetLastMatchResult()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so that case reads as the
        // MatchResult with value 0.
        return (MatchResult)PlayerPrefs.GetInt(LastMatchResultKey);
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

[Serializable]
public class FriendlyMatchFeatures : CompetitionFeatures
{
    public FriendlyMatchFeatures() { }

    public FriendlyMatchFeatures(CompetitionFeatures competitionFeatures) : base (competitionFeatures) { }
}

/// <summary>
/// Tables indexed by difficulty; entries at the same position belong together.
/// </summary>
public static class FriendlyMatchParameters
{
    public static float[] TeamDifficultyFactors = {3f, 2.2f, 1.8f};
    public static float[] HalfLevelMaximums = {0.1f, 0.3f, 0.5f };
}
