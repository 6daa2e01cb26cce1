using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Singleton MonoBehaviour that runs the cup: a group stage of rounds in which every team plays
/// once, then play-off stages down to the final. After each of the player's matches the other
/// matches of that round are simulated.
/// </summary>
public class Cup : MonoBehaviour, ICompetition
{
    private const string LastMatchResultKey = "CUP_RESULT";
    private const string CupMarkerKey = "isCupStarted";
    private const string CupSaveFileName = "/Cup_save.binary";

    public static Cup Instance;

    #region Events

    public static event Action OnCupStarted;
    public static event Action OnGroupStageCompleted;
    public static event Action OnPlayOffStageStarted;
    public static event Action OnFinalMatchLeft;
    public static event Action OnMatchCompleted;
    public static event Action OnUserLose;
    public static event Action OnUserWon;
    public static event Action OnUserTookSecondPlace;

    #endregion

    #region Properties

    public bool IsActive { get { return _isActive; } }
    public TeamModel UserTeamModel { get; private set; }
    public Match<TeamModel> CurrentUserMatch { get { return _currentUserMatch; } }
    public CompetitionFeatures Features { get { return _cupFeatures; } }
    public CompetitionStatistics Statistics { get { return _cupStatistics; } }
    public int CupMarker { get { return PlayerPrefs.GetInt(CupMarkerKey); } }
    /// <summary>
    /// _currentPlayOffStage stays -1 until StartPlayOff builds the first stage.
    /// </summary>
    public bool CurrentMatchIsPlayOff { get { return _currentPlayOffStage >= 0; } }
    /// <summary>
    /// The stage of the player's current match: "Group", "PlayOff1", "PlayOff2"... or "Final".
    /// </summary>
    public string CurrentStageName
    {
        get
        {
            if (!CurrentMatchIsPlayOff)
                return "Group";
            return FinalStage ? "Final" : "PlayOff" + (_currentPlayOffStage + 1);
        }
    }
    private bool FinalStage { get { return _currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1; } }
    /// <summary>
    /// Valid before the play-off only: group matches are the only ones the team has played then.
    /// </summary>
    private bool GroupStageIsOver { get { return UserTeamModel.Matches == _cupFeatures.TeamsInGroupCount - 1; } }

    #endregion

    #region Inspector

    [SerializeField]
    private CupView _cupView;

    #endregion

    #region Fields

    private CupData _cupData = new CupData();
    private CupFeatures _cupFeatures;
    private CupStatistics _cupStatistics = new CupStatistics();

    private TeamModel[] _allTeamModels;
    private TeamModel[] _requiredTeamModels;
    private Match<TeamModel> _currentUserMatch;
    private Group<TeamModel> _userTeamGroup;
    private Group<TeamModel>[] _groups;
    private PlayOffStage<TeamModel>[] _playOffStages;
    private int _currentPlayOffStage;
    private bool _isActive;

    #endregion

    #region Interface Implementation

    public void Activate()
    {
        if (OnCupStarted != null)
            OnCupStarted();
    }

    public void Deactivate()
    {

    }

    #endregion

    #region Life Cycle

    private void Awake()
    {
        // Keeps the first instance, and any later one destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    #endregion

    #region General

    public void InitializeCompetition()
    {
        InitializeCupFeatures(TournamentsStorage.GetCupFeatures(GameManager.Instance.CurrentCupTournament));
        InitializeTeams();
    }

    private void InitializeCupFeatures(CupFeatures cupFeatures)
    {
        _cupFeatures = new CupFeatures(cupFeatures);
    }

    /// <summary>
    /// UserTeamModel must already be set by SelectUserTeam. The statistics start afresh, since this
    /// instance may still hold those of a cup that ended in this menu.
    /// </summary>
    public void StartNewCup()
    {
        _isActive = true;
        _currentPlayOffStage = -1;
        _cupStatistics = new CupStatistics();
        _playOffStages = new PlayOffStage<TeamModel>[_cupFeatures.PlayOffStagesCount];
        SaveCurrentCupTournamentInfo();
        CreateGroups();
        PrepareMatch();
        UpdateCupView();
    }

    public void ContinueCup()
    {
        LoadCupData();
        UpdateCupView();
        // A stored MatchResult.None means the current match has not been played yet: only the
        // screen of the stage reached is shown.
        if (LoadLastMatchResult() == MatchResult.None)
        {
            ShowCurrentStage();
            return;
        }
        PlayRound();
        SaveCurrentMatchResult(MatchResult.None);
        if (OnMatchCompleted != null)
            OnMatchCompleted();
        SaveCupData();
        if (CurrentMatchIsPlayOff)
        {
            ConcludePlayOffStage();
        }
        else
        {
            ConcludeGroupRound();
        }
        UpdateCupView();
    }

    public void CheckForFinalMatch()
    {
        if (FinalStage && OnFinalMatchLeft != null)
            OnFinalMatchLeft();
    }

    public void StartPlayOff()
    {
        _currentPlayOffStage = 0;
        _playOffStages[0] = new PlayOffStage<TeamModel>(GetFirstPlayOffStageTeams(), false);
        PrepareMatch();
        UpdateCupView();
    }

    public void DeleteCompetition()
    {
        DataManagingUtility<CupData>.ClearData(CupSaveFileName);
        PlayerPrefs.SetInt(CupMarkerKey, 0);
        SaveCurrentMatchResult(MatchResult.None);
    }

    /// <summary>
    /// The team is looked up in _requiredTeamModels after ProceedSelectedTeam, so the chosen team
    /// is always present there.
    /// </summary>
    public void SelectUserTeam(string shortName)
    {
        ProceedSelectedTeam(shortName);
        UserTeamModel = _requiredTeamModels.First(v => v.ShortName == shortName);
    }

    private void ShowCurrentStage()
    {
        if (CurrentMatchIsPlayOff)
        {
            if (OnPlayOffStageStarted != null)
                OnPlayOffStageStarted();
        }
        else if (GroupStageIsOver && OnGroupStageCompleted != null)
        {
            OnGroupStageCompleted();
        }
    }

    /// <summary>
    /// The stored result is the home side's, as Match reads it. The other matches of the round are
    /// simulated, and the tables are re-sorted only in the group stage.
    /// </summary>
    private void PlayRound()
    {
        foreach (Match<TeamModel> match in GetCurrentRoundMatches())
        {
            if (match == _currentUserMatch)
                match.SimulateMatch(LoadLastMatchResult());
            else if (CurrentMatchIsPlayOff)
                match.SimulateMatch(true);
            else
                match.SimulateMatch();
        }
        if (!CurrentMatchIsPlayOff)
        {
            foreach (Group<TeamModel> group in _groups)
                group.Sort();
        }
    }

    private void ConcludeGroupRound()
    {
        if (!GroupStageIsOver)
        {
            PrepareMatch();
            return;
        }
        if (OnGroupStageCompleted != null)
            OnGroupStageCompleted();
        // The first TeamsInGroupToPlayOffCount of the sorted group go through.
        if (!_userTeamGroup.Teams.Take(_cupFeatures.TeamsInGroupToPlayOffCount).Contains(UserTeamModel))
        {
            _isActive = false;
            if (OnUserLose != null)
                OnUserLose();
        }
    }

    private void ConcludePlayOffStage()
    {
        bool userTeamWon = GetWinner(_currentUserMatch) == UserTeamModel;
        if (FinalStage)
        {
            _isActive = false;
            if (userTeamWon && OnUserWon != null)
                OnUserWon();
            if (!userTeamWon && OnUserTookSecondPlace != null)
                OnUserTookSecondPlace();
            return;
        }
        if (!userTeamWon)
        {
            _isActive = false;
            if (OnUserLose != null)
                OnUserLose();
            return;
        }
        StartNextPlayOffStage();
        if (OnPlayOffStageStarted != null)
            OnPlayOffStageStarted();
    }

    /// <summary>
    /// The winners of consecutive matches meet in the next stage.
    /// </summary>
    private void StartNextPlayOffStage()
    {
        TeamModel[] winners = _playOffStages[_currentPlayOffStage].Matches.Select(GetWinner).ToArray();
        _currentPlayOffStage++;
        _playOffStages[_currentPlayOffStage] = new PlayOffStage<TeamModel>(winners, false);
        PrepareMatch();
    }

    /// <summary>
    /// A simulated play-off match can end in a draw (Match.RandomizeExistingResult); the home
    /// side goes through then.
    /// </summary>
    private static TeamModel GetWinner(Match<TeamModel> match)
    {
        return match.Result == MatchResult.Lose ? match.GuestTeam : match.HomeTeam;
    }

    /// <summary>
    /// Group winners meet the runners-up of the neighbouring group: A1-B2, B1-A2, C1-D2, D1-C2...
    /// PlayOffStage pairs consecutive teams, so they are listed in that order.
    /// </summary>
    private TeamModel[] GetFirstPlayOffStageTeams()
    {
        var teams = new List<TeamModel>();
        for (int i = 0; i < _groups.Length; i += 2)
        {
            teams.Add(_groups[i].Teams[0]);
            teams.Add(_groups[i + 1].Teams[1]);
            teams.Add(_groups[i + 1].Teams[0]);
            teams.Add(_groups[i].Teams[1]);
        }
        return teams.ToArray();
    }

    /// <summary>
    /// Sets the player's next match and stores its own result (None), so the previous match's
    /// result is not read back on the next ContinueCup.
    /// </summary>
    private void PrepareMatch()
    {
        _currentUserMatch = GetCurrentRoundMatches().First(v => v.HomeTeam == UserTeamModel || v.GuestTeam == UserTeamModel);
        SaveCurrentMatchResult(_currentUserMatch.Result);
        SaveCupData();
    }

    /// <summary>
    /// In the group stage the round is the number of matches the player's team has played.
    /// </summary>
    private Match<TeamModel>[] GetCurrentRoundMatches()
    {
        if (CurrentMatchIsPlayOff)
            return _playOffStages[_currentPlayOffStage].Matches;
        return _groups.SelectMany(v => GetGroupRoundMatches(v, UserTeamModel.Matches)).ToArray();
    }

    /// <summary>
    /// Group makes its matches in the order 0-1, 0-2, 0-3, 1-2, 1-3, 2-3: with four teams the
    /// matches r and 5 - r form round r, in which every team plays once.
    /// </summary>
    private static Match<TeamModel>[] GetGroupRoundMatches(Group<TeamModel> group, int round)
    {
        return new[] { group.Matches[round], group.Matches[group.Matches.Length - 1 - round] };
    }

    /// <summary>
    /// Compares by reference, so UserTeamModel must be the same instance that the groups hold.
    /// </summary>
    private void CreateGroups()
    {
        int teamsInGroup = _cupFeatures.TeamsInGroupCount;
        TeamModel[] teams = new System.Random().Shuffle(_requiredTeamModels);
        _groups = new Group<TeamModel>[_cupFeatures.GroupsCount];
        for (int i = 0; i < _groups.Length; i++)
        {
            _groups[i] = new Group<TeamModel>(teams.Skip(i * teamsInGroup).Take(teamsInGroup).ToArray(), teamsInGroup);
        }
        _userTeamGroup = _groups.First(v => v.Teams.Contains(UserTeamModel));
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
        _requiredTeamModels = TeamsDataStorage.GetRequiredTeamModels(_cupFeatures.CompetitionTeams);
        _requiredTeamModels = new System.Random().Shuffle(_requiredTeamModels);
    }

    private void ProceedSelectedTeam(string shortName)
    {
        if (_requiredTeamModels.ToList().Exists(v => v.ShortName == shortName))
        {
            return;
        }
        InsertSelectedTeam(shortName);
    }

    private void InsertSelectedTeam(string shortName)
    {
        TeamModel desiredTeam = _allTeamModels.ToList().Find(v => v.ShortName == shortName);
        // Replaces the first team whose Level is not above the chosen team's, so the team count
        // stays the same.
        int indexToChange = _requiredTeamModels.ToList().FindIndex(v => v.Level <= desiredTeam.Level);
        List<TeamModel> teams = _requiredTeamModels.ToList();
        teams.RemoveAt(indexToChange);
        teams.Add(desiredTeam);
        _requiredTeamModels = teams.ToArray();
    }

    #endregion

    #region User Data

    public void SaveCurrentMatchResult(MatchResult matchResult)
    {
        PlayerPrefs.SetInt(LastMatchResultKey, (int)matchResult);
    }

    public void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        _cupStatistics.Shots += uncommonMatchStatistics.Shots;
        _cupStatistics.Goals += uncommonMatchStatistics.Goals;
        _cupStatistics.Missed += uncommonMatchStatistics.Missed;
        _cupStatistics.Matches++;
        SaveCupData();
    }

    public void SaveCompetitionFeatures()
    {
        TournamentsStorage.Instance.SetCupFeature(_cupFeatures);
    }

    public void SetCompetitionResult(TournamentResult tournamentResult)
    {
        _cupFeatures.LasTournamentResult = tournamentResult;
    }

    private MatchResult LoadLastMatchResult()
    {
        return (MatchResult)PlayerPrefs.GetInt(LastMatchResultKey);
    }

    private void SaveCurrentCupTournamentInfo()
    {
        PlayerStatisticsHandler.SetCurrentCupTournament(_cupFeatures.TournamentType);
    }

    /// <summary>
    /// Writes the full snapshot and then sets the marker that CupMarker reads.
    /// </summary>
    private void SaveCupData()
    {
        PackCupData();
        DataManagingUtility<CupData>.SaveDataWithBinarryFormatter(_cupData, CupSaveFileName);
        PlayerPrefs.SetInt(CupMarkerKey, 1);
    }

    private void LoadCupData()
    {
        _cupData = DataManagingUtility<CupData>.LoadDataWithBinarryFormatter(CupSaveFileName);
        UnPackCupData();
    }

    private void PackCupData()
    {
        _cupData.AllTeams = _requiredTeamModels;
        _cupData.UserTeam = UserTeamModel;
        _cupData.CurrentMatch = _currentUserMatch;
        _cupData.UserTeamGroup = _userTeamGroup;
        _cupData.Groups = _groups;
        _cupData.PlayOffStages = _playOffStages;
        _cupData.CurrentPlayOffStage = _currentPlayOffStage;
        _cupData.IsActive = _isActive;
        _cupData.CupFeatures = _cupFeatures;
        _cupData.CupStatistics = _cupStatistics;
    }

    private void UnPackCupData()
    {
        _requiredTeamModels = _cupData.AllTeams;
        UserTeamModel = _cupData.UserTeam;
        _currentUserMatch = _cupData.CurrentMatch;
        _userTeamGroup = _cupData.UserTeamGroup;
        _groups = _cupData.Groups;
        _playOffStages = _cupData.PlayOffStages;
        _currentPlayOffStage = _cupData.CurrentPlayOffStage;
        _isActive = _cupData.IsActive;
        _cupFeatures = _cupData.CupFeatures;
        _cupStatistics = _cupData.CupStatistics;
    }

    #endregion

    #region View

    private void UpdateCupView()
    {
        _cupView.SetCupTitle(_cupFeatures.TournamentType.ToString().ToUpper());
        UpdateGroupView();
        UpdateCurrentMatchView();
        UpdatePlayOffView();
        UIController.Instance.UpdateChangeTeamFunctionAvailability(UserTeamModel, GameMode.Cup);
    }

    private void UpdateGroupView()
    {
        _cupView.Group.GroupLabel.text = _userTeamGroup.GroupChar.ToString();
        TeamInGroupView[] views = _cupView.Group.TeamsInGroup;
        TeamModel[] teams = _userTeamGroup.Teams;
        for (int i = 0; i < views.Length; i++)
        {
            views[i].SetPosition(i + 1);
            views[i].SetIcon(UIController.Instance.GetTeamUiIconByCountry(teams[i].TeamCountry));
            views[i].SetName(teams[i].Name);
            views[i].SetMatches(teams[i].Matches);
            views[i].SetWins(teams[i].Won);
            views[i].SetDraws(teams[i].Draw);
            views[i].SetLoses(teams[i].Lose);
            views[i].SetPoints(teams[i].Points);
            // Only a highlighted row is un-highlighted, since UnHighlight always shrinks the text.
            if (teams[i] == UserTeamModel)
                UIUtil.HighlightTarget(views[i], 0);
            else if (views[i].IsHighlighted)
                UIUtil.UnHighlightTarget(views[i], 0);
        }
    }

    private void UpdateCurrentMatchView()
    {
        _cupView.Match.Initialize(_currentUserMatch, true);
        UIUtil.HighlightTarget(_cupView.Match, _currentUserMatch.HomeTeam == UserTeamModel ? Team.Home : Team.Guest);
    }

    private void UpdatePlayOffView()
    {
        for (int stage = 0; stage <= _currentPlayOffStage; stage++)
        {
            Match<TeamModel>[] matches = _playOffStages[stage].Matches;
            MatchView[] views = GetPlayOffStageViews(stage);
            for (int i = 0; i < matches.Length; i++)
            {
                views[i].Initialize(matches[i], true);
                views[i].SetMask(matches[i].Result);
            }
        }
    }

    /// <summary>
    /// The views are counted back from the final, so a cup of three stages leaves the first row
    /// unused.
    /// </summary>
    private MatchView[] GetPlayOffStageViews(int stage)
    {
        PlayOffView view = _cupView.PlayOff;
        MatchView[][] stages = { view.FinalMatchView, view.QuaterFinalMatchViews, view.SecondPlayOffStageMatchViews, view.FirstPlayOffStageMatchViews };
        return stages[_cupFeatures.PlayOffStagesCount - 1 - stage];
    }

    #endregion
}
