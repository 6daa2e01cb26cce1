/*
 * Runs a league as a singleton: it builds the team list, pairs teams into shuffled matches and
 * advances one tour at a time around the user's match. StartNewLeage opens tour 0. Once a result
 * for the user's match is stored in PlayerPrefs, ContinueLeage reloads the binary save, applies
 * that result, simulates the other matches of the tour, re-sorts the table, and then either opens
 * the next tour or raises the outcome events. All league state is copied into LeageData before
 * each save and copied back on load. LeageView and TeamInLeageTableView render the standings, the
 * match day and the current match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;

public class Leage : MonoBehaviour, ICompetition
{
    /// <summary>
    /// PlayerPrefs key holding the user's current match result as an int. ContinueLeage treats
    /// MatchResult.None here as the match not yet having a result, and stops before playing the
    /// tour.
    /// </summary>
    private const string LastMatchResultKey = "LEAGE_RESULT";

    /// <summary>
    /// Set by the first Awake; later instances destroy their own GameObject.
    /// </summary>
    public static Leage Instance;

    #region Events

    public static event Action OnLeageStarted;
    public static event Action OnLeageCompleted;
    /// <summary>
    /// Raised by PlayTour once the user's final match result is applied, before
    /// ConcludeLeageResults raises OnUserWon, OnUserTookSecondPlace or OnUserLose.
    /// </summary>
    public static event Action OnLastMatchLeft;
    public static event Action OnMatchCompleted;
    public static event Action OnUserLose;
    public static event Action OnUserWon;
    public static event Action OnUserTookSecondPlace;

    #endregion

    #region Properties

    public bool IsActive { get { return _isActive; } }
    public TeamModel UserTeamModel { get; private set; }
    public Match<TeamModel> CurrentUserMatch { get { return _currentUserMatch; } }
    public CompetitionFeatures Features { get { return _leageFeatures; } }
    public CompetitionStatistics Statistics { get { return _leageStatistics; } }
    /// <summary>
    /// Reads the PlayerPrefs flag that SaveLeageData sets to 1 and ClearLeage resets to 0; GetInt
    /// yields 0 when the key was never written.
    /// </summary>
    public int LeageMarker { get { return GetLeageMarker(); } }
    /// <summary>
    /// The user plays one match more than there are rows of other teams' matches. The tour index
    /// equal to the row count is therefore the user's last match, and no other matches are
    /// simulated for it.
    /// </summary>
    private bool LastTour { get { return _currentTour == _restLeageTeamsMathes.Length; } }

    #endregion

    #region Inspector

    [SerializeField]
    private LeageView _leageView;

    #endregion

    #region Fields

    /// <summary>
    /// Reused as the save container; LoadLeageData replaces it with the deserialized instance.
    /// </summary>
    private LeageData _leageData = new LeageData();
    private LeageFeatures _leageFeatures;
    private LeageStatistics _leageStatistics = new LeageStatistics();

    /// <summary>
    /// _allTeamModels holds every stored team. _requiredTeamModels is the shuffled subset named by
    /// CompetitionTeams, possibly with the user's chosen team swapped in, and it becomes the league
    /// table.
    /// </summary>
    private TeamModel[] _allTeamModels;
    private TeamModel[] _requiredTeamModels;
    private Match<TeamModel> _currentUserMatch;
    private Group<TeamModel> _leageTable;

    /// <summary>
    /// The shuffled fixture list from the table is split into the user's matches, one per tour, and
    /// rows of other matches, where row i is simulated during tour i.
    /// </summary>
    private Match<TeamModel>[] _allLeageMatches;
    private Match<TeamModel>[] _userTeamMatches;
    private Match<TeamModel>[][] _restLeageTeamsMathes;
    private bool _isActive;
    /// <summary>
    /// Index into _userTeamMatches and _restLeageTeamsMathes; it is -1 before the first
    /// StartNextTour.
    /// </summary>
    private int _currentTour;

    #endregion

    #region Interface Implementation

    public void Activate()
    {
        if (OnLeageStarted != null)
            OnLeageStarted();
    }

    public void Deactivate()
    {

    }

    #endregion

    #region Life Cycle

    private LeageFeatures TEMP_GetFeatures()
    {
        var textAsset = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>("TournamentTeamsList/Friendly");
        var teamNames = textAsset.text;
        // The resource text is split on line breaks and spaces into team identifiers.
        // StringSplitOptions.None keeps empty entries, such as one after a trailing newline; every
        // other value is a literal.
        var tempFeatures = new LeageFeatures
        {
            CompetitionTeams = teamNames.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None),
            HalfLevelMaximum = 0.15f,
            IsUnlocked = true,
            LasTournamentResult = TournamentResult.None,
            MaxTeamLevel = 1, PriceToUnlock = 1000,
            Reward = 2000,RoundsCount = 1,
            TeamDifficultyFactor = 3,
            TournamentType = Tournament.Advanced
        };
        return tempFeatures;
    }

    private void TEMP_ChangeFeatures()
    {
        // Runs after every load, so saved features always end up with 0.18 and 2.5, while a new
        // league keeps 0.15 and 3 from TEMP_GetFeatures.
        _leageFeatures.HalfLevelMaximum = 0.18f;
        _leageFeatures.TeamDifficultyFactor = 2.5f;
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Keeps the first instance; a duplicate destroys its whole GameObject, not just this
            // component.
            DestroyObject(gameObject);
        }
    }

    #endregion

    #region General

    /// <summary>
    /// Must run before SelectUserTeam and StartNewLeage, because both read _leageFeatures and
    /// _requiredTeamModels.
    /// </summary>
    public void InitializeCompetition()
    {
        InitializeLeageFeatures(TEMP_GetFeatures());
        InitializeTeams();
    }

    private void InitializeLeageFeatures(LeageFeatures leageFeatures)
    {
        // Works on a copy, so later changes such as SetCompetitionResult don't reach the passed
        // object.
        _leageFeatures = new LeageFeatures(leageFeatures);
    }

    /// <summary>
    /// Needs UserTeamModel from SelectUserTeam, because the user's matches are picked by comparing
    /// against that team.
    /// </summary>
    public void StartNewLeage()
    {
        _isActive = true;
        // Set to -1 so that the increment in StartNextTour opens tour 0, which also saves the
        // league and sets the started marker.
        _currentTour = -1;
        SaveCurrentLeageTournamentInfo();
        CreateLeageTable();
        CreateMatches();
        StartNextTour();
        UpdateLeageView();
    }

    public void ContinueLeage()
    {
        LoadLeage();
        UpdateLeageView();
        // With no stored result, the loaded tour is only shown. Otherwise the result is applied
        // and the league moves on by one tour.
        if (LoadLastMatchResult() == MatchResult.None)
        {
            return;
        }
        PlayTour();
        // PlayTour clears _isActive after the user's last match. The outcome is then judged from
        // the sorted table, and no save follows in this branch.
        if (!_isActive)
        {
            ConcludeLeageResults();
            return;
        }
        StartNextTour();
        UpdateLeageView();
    }

    private void LoadLeage()
    {
        LoadLeageData();
    }

    public void DeleteCompetition()
    {
        ClearLeage();
    }

    /// <summary>
    /// Shows the simulated result in the result view; the tour itself only advances on the next
    /// ContinueLeage.
    /// </summary>
    public void SkipMatch()
    {
        SimulateCurrentUserMatch();
        UpdateMatchResultView();
    }

    private void PlayTour()
    {
        // Reads the result stored in PlayerPrefs and applies it to the current user match instead
        // of simulating it.
        ApplyLastUserMatchResult();
        // The return skips SimulateCurrentTourRestMatches, because the final tour index has no
        // entry in _restLeageTeamsMathes; the table is still sorted for the final position.
        if (LastTour)
        {
            _isActive = false;
            SortTeamsInTable();
            if (OnLastMatchLeft != null)
                OnLastMatchLeft();
            return;
        }
        SimulateCurrentTourRestMatches();
        SortTeamsInTable();
    }

    /// <summary>
    /// Each call moves to the next user match, overwrites the stored result with that match's own
    /// Result, and writes the whole league to disk so a restart resumes at this tour.
    /// </summary>
    private void StartNextTour()
    {
        IncrementTour();
        PrepareTour();
        SaveLeageData();
    }

    private void PrepareTour()
    {
        SetCurrentUserMatch();
        SaveCurrentMatchResult(_currentUserMatch.Result);
    }

    private void ApplyLastUserMatchResult()
    {
        MatchResult matchResult = LoadLastMatchResult();
        SimulateCurrentUserMatch(matchResult);
    }

    /// <summary>
    /// Index 0 is first place after sorting. A position of -1, when the user team isn't found,
    /// falls to the default branch.
    /// </summary>
    private void ConcludeLeageResults()
    {
        int userTeamPos = GetUserTeamPosition();
        switch (userTeamPos)
        {
            case 0:
                if (OnUserWon != null)
                    OnUserWon();
                break;
            case 1:
                if (OnUserTookSecondPlace != null)
                    OnUserTookSecondPlace();
                break;
            default:
                if (OnUserLose != null)
                    OnUserLose();
                break;
        }
    }

    private int GetUserTeamPosition()
    {
        // Matches by ShortName rather than by reference, and returns -1 when no team matches.
        return _leageTable.Teams.ToList().FindIndex(v => v.ShortName == UserTeamModel.ShortName);
    }

    public void SelectUserTeam(string shortName)
    {
        // ProceedSelectedTeam first puts the team into _requiredTeamModels if it is missing, so
        // that the lookup below finds it.
        ProceedSelectedTeam(shortName);
        SetUserTeam(_requiredTeamModels.First(v => v.ShortName == shortName));
    }

    private void SetUserTeam(TeamModel team)
    {
        UserTeamModel = team;
    }

    private void SetCurrentUserMatch()
    {
        // _currentTour must stay below _userTeamMatches.Length.
        _currentUserMatch = _userTeamMatches[_currentTour];
    }

    private void IncrementTour()
    {
        _currentTour++;
    }

    private void InitializeTeams()
    {
        InitializeAllTeamModels();
        InitializeRequiredTeamModels();
    }

    private void InitializeAllTeamModels()
    {
        var allTeams = TeamsDataStorage.GetAllTeams();
        _allTeamModels = new TeamModel[allTeams.Length];
        for (int i = 0; i < allTeams.Length; i++)
        {
            allTeams[i].ResetData();
            _allTeamModels[i] = allTeams[i].Model;
        }
    }

    private void InitializeRequiredTeamModels()
    {
        _requiredTeamModels = TeamsDataStorage.GetRequiredTeamModels(_leageFeatures.CompetitionTeams);
        // The shuffled order sets the starting table order and decides which team
        // InsertSelectedTeam replaces.
        _requiredTeamModels = new System.Random().Shuffle(_requiredTeamModels);
    }

    private void ProceedSelectedTeam(string shortName)
    {
        // A team already in the league leaves the list unchanged.
        if (_requiredTeamModels.ToList().Exists(v => v.ShortName == shortName))
        {
            return;
        }
        InsertSelectedTeam(shortName);
    }

    private void InsertSelectedTeam(string shortName)
    {
        TeamModel desiredTeam = _allTeamModels.ToList().Find(v => v.ShortName == shortName);
        // Replaces the first team, in shuffled order, whose Level is not above the chosen team's,
        // and appends the chosen team, so the count stays the same. Example: levels [3, 1, 2] with
        // a chosen level-2 team remove the level-1 team, giving [3, 2, chosen].
        int indexToChange = _requiredTeamModels.ToList().FindIndex(v => v.Level <= desiredTeam.Level);
        List<TeamModel> teams = _requiredTeamModels.ToList();
        teams.RemoveAt(indexToChange);
        teams.Add(desiredTeam);
        _requiredTeamModels = teams.ToArray();
    }

    private void SortTeamsInTable()
    {
        _leageTable.Sort();
    }

    private void CreateLeageTable()
    {
        _leageTable = new Group<TeamModel>(_requiredTeamModels, _requiredTeamModels.Length);
    }

    private void CreateMatches()
    {
        CreateAllLeageMatches();
        CreateUserTeamMatches();
        CreateRestLeageTeamsMatches();
    }

    private void CreateAllLeageMatches()
    {
        // Fixtures come from the table's Matches and are shuffled, so the user meets opponents in
        // a random order.
        _allLeageMatches = _leageTable.Matches;
        _allLeageMatches = new System.Random().Shuffle(_allLeageMatches);
    }

    private void CreateUserTeamMatches()
    {
        // Keeps every match where the user team is home or guest; its length is the number of
        // tours.
        _userTeamMatches = _allLeageMatches.ToList().FindAll(v => v.HomeTeam == UserTeamModel || v.GuestTeam == UserTeamModel).ToArray();
    }

    private void CreateRestLeageTeamsMatches()
    {
        Match<TeamModel>[] restMatches = _allLeageMatches.ToList().FindAll(v => v.HomeTeam != UserTeamModel && v.GuestTeam != UserTeamModel).ToArray();
        restMatches = new System.Random().Shuffle(restMatches);
        restMatches = new System.Random().Shuffle(restMatches);
        restMatches = new System.Random().Shuffle(restMatches);
        // There is one row per tour except the user's last, and row i holds (rows - i) matches, so
        // each row is one shorter than the one before. Example: if the table yields 15 matches for
        // six teams, the user has 5, rows = 4, and the other 10 fill rows of 4, 3, 2 and 1.
        _restLeageTeamsMathes = new Match<TeamModel>[_userTeamMatches.Length - 1][];
        int div = _restLeageTeamsMathes.Length;
        for (int i = 0; i < _restLeageTeamsMathes.Length; i++)
        {
            _restLeageTeamsMathes[i] = new Match<TeamModel>[div];
            div--;
        }
        int offset = 0;
        div = _restLeageTeamsMathes.Length;
        // offset walks through restMatches so that each row takes the next unused block.
        // restMatches must hold at least the sum of the row sizes, or the index runs past its end.
        for (int i = 0; i < _restLeageTeamsMathes.Length; i++)
        {
            for (int j = 0; j < div; j++)
            {
                _restLeageTeamsMathes[i][j] = restMatches[j + offset];
            }
            offset += div;
            div--;
        }
    }

    private void SimulateCurrentUserMatch()
    {
        // The teams' levels decide the result, which is stored; the next ContinueLeage loads the
        // saved tour and applies it to the teams once.
        _currentUserMatch.SimulateMatch();
        SaveCurrentMatchResult(_currentUserMatch.Result);
    }

    private void SimulateCurrentUserMatch(MatchResult matchResult)
    {
        // Applies a known result, such as the one loaded from PlayerPrefs, instead of letting the
        // levels decide.
        _currentUserMatch.SimulateMatch(matchResult);
    }

    private void SimulateCurrentTourRestMatches()
    {
        // Uses the row for _currentTour, which exists for every tour before the last; PlayTour
        // returns before reaching this on the last tour.
        for (int i = 0; i < _restLeageTeamsMathes[_currentTour].Length; i++)
        {
            _restLeageTeamsMathes[_currentTour][i].SimulateMatch();
        }
    }

    #endregion

    #region User Data

    public void SaveCurrentMatchResult(MatchResult matchResult)
    {
        // The enum is stored as its int value and cast back in LoadLastMatchResult; a missing key
        // reads as 0.
        PlayerPrefs.SetInt(LastMatchResultKey, (int)matchResult);
    }

    /// <summary>
    /// Adds the match's shots, goals and missed counts to the league totals, counts one more match,
    /// and saves the league at once.
    /// </summary>
    public void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        UpdateLeageStatistics(uncommonMatchStatistics);
        SaveLeageData();
    }

    private MatchResult LoadLastMatchResult()
    {
        return (MatchResult)PlayerPrefs.GetInt(LastMatchResultKey);
    }

    private void SaveLeageData()
    {
        PackLeageData();
        // The same file name is read in LoadLeageData and cleared in ClearLeage.
        DataManagingUtility<LeageData>.SaveDataWithBinarryFormatter(_leageData, "/Leage_save.binary");
        SetLeageStateMarker();
    }

    private void LoadLeageData()
    {
        // Replaces the container with the deserialized one before its fields are copied out.
        _leageData = DataManagingUtility<LeageData>.LoadDataWithBinarryFormatter("/Leage_save.binary");
        UnPackLeageData();
        TEMP_ChangeFeatures();
    }

    private void PackLeageData()
    {
        // Stores references only; the serializer writes out the objects in SaveLeageData, with
        // _requiredTeamModels saved under AllTeams.
        _leageData.LeageFeatures = _leageFeatures;
        _leageData.AllLeageMatches = _allLeageMatches;
        _leageData.AllTeams = _requiredTeamModels;
        _leageData.CurrentMatch = _currentUserMatch;
        _leageData.CurrentTour = _currentTour;
        _leageData.IsActive = _isActive;
        _leageData.LeageStatistics = _leageStatistics;
        _leageData.LeageTable = _leageTable;
        _leageData.RestLeageTeamsMathes = _restLeageTeamsMathes;
        _leageData.UserTeam = UserTeamModel;
        _leageData.UserTeamMatches = _userTeamMatches;
    }

    private void UnPackLeageData()
    {
        _leageFeatures = _leageData.LeageFeatures;
        _allLeageMatches = _leageData.AllLeageMatches;
        // AllTeams restores _requiredTeamModels; _allTeamModels is not restored on load.
        _requiredTeamModels = _leageData.AllTeams;
        _currentUserMatch = _leageData.CurrentMatch;
        _currentTour = _leageData.CurrentTour;
        _isActive = _leageData.IsActive;
        _leageStatistics = _leageData.LeageStatistics;
        _leageTable = _leageData.LeageTable;
        _restLeageTeamsMathes = _leageData.RestLeageTeamsMathes;
        UserTeamModel = _leageData.UserTeam;
        _userTeamMatches = _leageData.UserTeamMatches;
    }

    private void UpdateLeageStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        _leageStatistics.Shots += uncommonMatchStatistics.Shots;
        _leageStatistics.Goals += uncommonMatchStatistics.Goals;
        _leageStatistics.Missed += uncommonMatchStatistics.Missed;
        _leageStatistics.Matches++;
    }

    /// <summary>
    /// Removes the save file, resets the started marker to 0 and resets the stored result to None,
    /// so LeageMarker reads 0 afterwards.
    /// </summary>
    private void ClearLeage()
    {
        DataManagingUtility<LeageData>.ClearData("/Leage_save.binary");
        PlayerPrefs.SetInt("isLeageStarted", 0);
        SaveCurrentMatchResult(MatchResult.None);
    }

    private void SetLeageStateMarker()
    {
        PlayerPrefs.SetInt("isLeageStarted", 1);
    }

    private int GetLeageMarker()
    {
        return PlayerPrefs.GetInt("isLeageStarted");
    }
    private void SaveCurrentLeageTournamentInfo()
    {
        PlayerStatisticsHandler.SetCurrentLeageTournament(_leageFeatures.TournamentType);
    }

    public void SaveCompetitionFeatures()
    {
    }

    public void SetCompetitionResult(TournamentResult tournamentResult)
    {
        // Changes only the in-memory features; nothing here saves them.
        _leageFeatures.LasTournamentResult = tournamentResult;
    }

    #endregion

    #region View

    private void UpdateLeageView()
    {
        SetMatchDay();
        UpdateTableView();
        UpdateCurrentMatchView();
        UpdateChangeTeamFunctionAvailability();
    }

    private void SetMatchDay()
    {
        // Tours count from 0, so tour 0 shows as match day 1.
        _leageView.MatchDayNumberHolder.text = (_currentTour + 1).ToString();
    }

    private void UpdateCurrentMatchView()
    {
        _leageView.CurrentMatchView.Initialize(_currentUserMatch, true);
        HighlightUserTeamInMatch(_leageView.CurrentMatchView, _currentUserMatch);
    }

    private void HighlightUserTeamInMatch(MatchView matchView, Match<TeamModel> match)
    {
        // Compares by ShortName and highlights the home or guest side, using the Team enum value
        // as the highlight index.
        if (match.HomeTeam.ShortName == UserTeamModel.ShortName)
        {
            UIUtil.HighlightTarget(matchView, (int)Team.Home);
        }
        if (match.GuestTeam.ShortName == UserTeamModel.ShortName)
        {
            UIUtil.HighlightTarget(matchView, (int)Team.Guest);
        }
    }

    private void UpdateMatchResultView()
    {
        _leageView.MatchResultView.Initialize(_currentUserMatch, false);
    }

    private void UpdateTableView()
    {
        _leageView.UpdateTable(_leageTable.Teams, UserTeamModel);
    }

    private void UpdateChangeTeamFunctionAvailability()
    {
        UIController.Instance.UpdateChangeTeamFunctionAvailability(UserTeamModel, GameMode.Leage);
    }

    #endregion
}

/// <summary>
/// Serializable snapshot of the league that SaveLeageData writes with BinaryFormatter. Every type
/// it holds must also be serializable for the save to succeed.
/// </summary>
[Serializable]
public class LeageData
{
    #region Fields

    public TeamModel[] AllTeams;
    public TeamModel UserTeam;
    public Match<TeamModel> CurrentMatch;
    public Group<TeamModel> LeageTable;
    public Match<TeamModel>[] AllLeageMatches;
    public Match<TeamModel>[] UserTeamMatches;
    public Match<TeamModel>[][] RestLeageTeamsMathes;
    public bool IsActive;
    public int CurrentTour;
    public LeageFeatures LeageFeatures;
    public LeageStatistics LeageStatistics;

    #endregion

}

[Serializable]
public class LeageFeatures : CompetitionFeatures
{
    public int MaxTeamLevel;
    public int RoundsCount;
    public TournamentResult LasTournamentResult;

    public bool IsUnlocked;
    public int PriceToUnlock;

    public LeageFeatures() { }

    /// <summary>
    /// TournamentType and Reward are assigned after the base constructor runs, so they end up
    /// holding the source's values; the remaining fields are copied one by one.
    /// </summary>
    public LeageFeatures(LeageFeatures competitionFeatures) : base(competitionFeatures)
    {
        TournamentType = competitionFeatures.TournamentType;
        MaxTeamLevel = competitionFeatures.MaxTeamLevel;
        RoundsCount = competitionFeatures.RoundsCount;
        LasTournamentResult = competitionFeatures.LasTournamentResult;
        IsUnlocked = competitionFeatures.IsUnlocked;
        PriceToUnlock = competitionFeatures.PriceToUnlock;
        Reward = competitionFeatures.Reward;
    }
}

[Serializable]
public class LeageStatistics : CompetitionStatistics
{
    public int MatchVictories;
    public int MatchDefeats;
}

/// <summary>
/// Holds the inspector references for the league screen. Leage drives it through UpdateTable and
/// the two match views.
/// </summary>
[Serializable]
public class LeageView
{
    #region Fields

    [SerializeField]
    private TeamInLeageTableView _teamViewTemplate;
    [SerializeField]
    private Transform _contentParent;
    [SerializeField]
    private Text _matchDayNumberHolder;
    [SerializeField]
    private MatchView _currentMatchView;
    [SerializeField]
    private MatchView _matchResultView;

    private TeamInLeageTableView[] _teamInGroupViews;
    private bool _tableIsInitialized;

    #endregion

    #region Properties

    public MatchView CurrentMatchView { get { return _currentMatchView; } }
    public MatchView MatchResultView { get { return _matchResultView; } }
    public Text MatchDayNumberHolder { get { return _matchDayNumberHolder; } }

    #endregion

    #region Table

    /// <summary>
    /// Creates the row objects once, sized by the first team array, and only rewrites them
    /// afterwards, so later arrays must hold at least that many teams.
    /// </summary>
    public void UpdateTable(TeamModel[] teamModels, TeamModel userTeamModel)
    {
        if (!_tableIsInitialized)
        {
            InitializeTable(teamModels.Length);
        }
        InitializeTeamViews(teamModels, userTeamModel);
    }

    public void UpdateMatchResultView(Match<TeamModel> match)
    {
        _matchResultView.Initialize(match, true);
    }

    private void InitializeTable(int numberOfTeams)
    {
        InitializeTeamViewsArray(numberOfTeams);
        InstantiateTeamViews(numberOfTeams);
        _tableIsInitialized = true;
    }

    private void InitializeTeamViews(TeamModel[] teamModels, TeamModel userTeamModel)
    {
        // Row i shows the team at index i, so the order passed in is the order of the standings;
        // the position shown is the index plus one.
        for (int i = 0; i < _teamInGroupViews.Length; i++)
        {
            _teamInGroupViews[i].SetDraws(teamModels[i].Draw);
            _teamInGroupViews[i].SetIcon(UIController.Instance.GetTeamUiIconByCountry(teamModels[i].TeamCountry));
            _teamInGroupViews[i].SetLoses(teamModels[i].Lose);
            _teamInGroupViews[i].SetMatches(teamModels[i].Matches);
            _teamInGroupViews[i].SetName(teamModels[i].Name);
            _teamInGroupViews[i].SetPoints(teamModels[i].Points);
            _teamInGroupViews[i].SetPosition(i + 1);
            _teamInGroupViews[i].SetWins(teamModels[i].Won);
            // The user's row is highlighted. Other rows are unhighlighted only if they are
            // highlighted, because UnHighlightField subtracts the font delta without a check and
            // would shrink a plain row.
            if (teamModels[i].ShortName == userTeamModel.ShortName)
            {
                UIUtil.HighlightTarget(_teamInGroupViews[i], 0);
            }
            else if (_teamInGroupViews[i].IsHighlighted)
            {
                UIUtil.UnHighlightTarget(_teamInGroupViews[i], 0);
            }
        }
    }

    private void InstantiateTeamViews(int numberOfViews)
    {
        for (int i = 0; i < numberOfViews; i++)
        {
            _teamInGroupViews[i] = ObjectCreator<TeamInLeageTableView>.CreateObjectWithComponent(_teamViewTemplate, _contentParent);
        }
    }

    private void InitializeTeamViewsArray(int numberOfTeams)
    {
        _teamInGroupViews = new TeamInLeageTableView[numberOfTeams];
    }

    public void SetMatchDayNumber(int number)
    {
        _matchDayNumberHolder.text = number.ToString();
    }

    #endregion
}

[Serializable]
public class TeamInLeageTableView : MonoBehaviour, IHighlightable
{
    #region Inspector

    [SerializeField]
    private Text _positionHolder;
    [SerializeField]
    private Image _iconHolder;
    [SerializeField]
    private Text _nameHolder;
    [SerializeField]
    private Text _matchesHolder;
    [SerializeField]
    private Text _winsHolder;
    [SerializeField]
    private Text _drawsHolder;
    [SerializeField]
    private Text _losesHolder;
    [SerializeField]
    private Text _pointsHolder;

    #endregion

    #region Properties

    public bool IsHighlighted { get; set; }

    #endregion

    #region Setters

    public void SetPosition(int position)
    {
        _positionHolder.text = position.ToString();
    }

    public void SetIcon(Sprite icon)
    {
        _iconHolder.sprite = icon;
    }

    public void SetName(string name)
    {
        _nameHolder.text = name.ToUpper();
    }

    public void SetMatches(int matches)
    {
        _matchesHolder.text = matches.ToString();
    }

    public void SetWins(int wins)
    {
        _winsHolder.text = wins.ToString();
    }

    public void SetDraws(int draws)
    {
        _drawsHolder.text = draws.ToString();
    }

    public void SetLoses(int loses)
    {
        _losesHolder.text = loses.ToString();
    }

    public void SetPoints(int points)
    {
        _pointsHolder.text = points.ToString();
    }

    #endregion

    #region Interface Implementation

    /// <summary>
    /// The index is ignored, and only the name text is restyled. Returning early keeps the font
    /// size delta from being added twice.
    /// </summary>
    public void Highlight(int index)
    {
        if (IsHighlighted)
            return;
        HighlightField(_nameHolder);
        IsHighlighted = true;
    }

    /// <summary>
    /// Has no guard, so callers check IsHighlighted first, as InitializeTeamViews does.
    /// </summary>
    public void UnHighlight(int index)
    {
        UnHighlightField(_nameHolder);
        IsHighlighted = false;
    }

    private void HighlightField(Text field)
    {
        field.color = UIController.Instance.HighlightColor;
        field.fontSize += UIController.Instance.HighlightFontSizeDelta;
    }

    private void UnHighlightField(Text field)
    {
        field.color = UIController.Instance.DefaultColor;
        field.fontSize -= UIController.Instance.HighlightFontSizeDelta;
    }

    private void HighlightIcon(Image icon)
    {
        Vector3 oldScale = icon.rectTransform.localScale;
        float scaleFactor = UIController.Instance.HighlightIconScaleFactor;
        // Scales from the current size, so repeated calls compound; UnHighlightIcon sets the scale
        // back to 1 rather than dividing.
        icon.rectTransform.localScale = new Vector3(oldScale.x * scaleFactor, oldScale.y * scaleFactor);
    }

    private void UnHighlightIcon(Image icon)
    {
        icon.rectTransform.localScale = new Vector3(1, 1);
    }

    #endregion
}
