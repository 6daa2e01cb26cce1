using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the match of the game scene: the user's and the computer's kicks in turn, the shot rows,
/// the result screen, and the result given to the competition on the way back to the menu.
/// </summary>
public class MatchLogic : MonoBehaviour
{
    #region FIELDS AND PROPERTIES

    public const int TurnsPerMatch = 5;

    public static MatchLogic Instance;

    public static event Action OnMatchCompleted;

    /// <summary>
    /// True on the computer's turn, when its kicker shows; false on the user's.
    /// </summary>
    public static event Action<bool> OnNextTurn;

    public static event Action OnAITurn;

    [SerializeField]
    private InMatchView _inMatchView;

    [SerializeField]
    private InMatchResultView _inMatchResultView;

    [SerializeField]
    private AIStrikeController _aiStrikeController;

    [SerializeField]
    private int _maxAICurveLevel = 12;

    [SerializeField]
    private int _maxAIShotLevel = 12;

    /// <summary>
    /// Seconds from the end of a kick to the next turn or the result screen.
    /// </summary>
    [SerializeField]
    private float _turnDelay = 1.5f;

    private ICompetition _competition;
    private TeamModel _userTeam;
    private TeamModel _aiTeam;
    private bool _userIsHome;
    private bool _isEndless;
    private bool _isUserTurn;
    private readonly bool[] _userShots = new bool[TurnsPerMatch];
    private readonly bool[] _aiShots = new bool[TurnsPerMatch];
    private int _userKicks;
    private int _aiKicks;
    private int _userGoals;
    private int _aiGoals;
    private MatchResult _result;

    public bool IsActive { get; private set; }

    /// <summary>
    /// True until the ad panel's restart is used: GameManager clears it after restarting.
    /// </summary>
    public bool RestartIsAllowed { get; set; }

    public int MaxAICurveLevel { get { return _maxAICurveLevel; } }

    public int MaxAIShotLevel { get { return _maxAIShotLevel; } }

    /// <summary>
    /// Only a cup's play-off match needs a winner.
    /// </summary>
    private static bool IsPlayOff
    {
        get { return GameManager.Instance.CurrentCompetition is Cup cup && cup.CurrentMatchIsPlayOff; }
    }

    #endregion

    void Awake()
    {
        Instance = this;
        RestartIsAllowed = true;
        GoalDetermine.EventFinishShoot += OnShotFinished;
    }

    void OnDestroy()
    {
        GoalDetermine.EventFinishShoot -= OnShotFinished;
    }

    void Start()
    {
        StartMatch();
    }

    #region Match Flow

    public static void ActivateMatch()
    {
        Instance.SetMatchActive(true);
    }

    public static void DeactivateMatch()
    {
        Instance.SetMatchActive(false);
    }

    public void RestartMatch()
    {
        _inMatchResultView.UnHighlight(0);
        StartMatch();
    }

    /// <summary>
    /// The result screen's continue: the result, from the home side's view, and the user's shots go
    /// to the competition, and the game goes back to the menu.
    /// </summary>
    public void CompleteMatch()
    {
        _competition.SaveCurrentMatchResult(_userIsHome ? _result : Match<TeamModel>.ReverseMatchResult(_result));
        _competition.UpdateCompetitionStatistics(new UncommonMatchStatistics
        {
            Shots = _userKicks,
            Goals = _userGoals,
            Missed = _userKicks - _userGoals
        });
        if (OnMatchCompleted != null)
        {
            OnMatchCompleted();
        }
    }

    private void StartMatch()
    {
        _competition = GameManager.Instance.CurrentCompetition;
        _isEndless = _competition is EndlessMatch;
        _userIsHome = true;
        _userKicks = _aiKicks = _userGoals = _aiGoals = 0;
        _inMatchView.ResetMatchStatistics();
        _inMatchResultView.Deactivate();
        if (!_isEndless)
        {
            PrepareTeams();
        }
        ShowGoals(_inMatchView.UserGoalsCount, _inMatchView.AIGoalsCount);
        SetMatchActive(true);
        _isUserTurn = true;
        NextTurn();
    }

    /// <summary>
    /// The user's side is the one of the competition's user team (home when both are the same).
    /// </summary>
    private void PrepareTeams()
    {
        var match = _competition.CurrentUserMatch;
        _userIsHome = match.HomeTeam.ShortName == _competition.UserTeamModel.ShortName;
        _userTeam = _userIsHome ? match.HomeTeam : match.GuestTeam;
        _aiTeam = _userIsHome ? match.GuestTeam : match.HomeTeam;
        ShowTeam(_inMatchView.UserTeamName, _inMatchView.UserTeamIcon, _userTeam);
        ShowTeam(_inMatchView.AITeamName, _inMatchView.AITeamIcon, _aiTeam);
        InMatchVisuals.SetTeamFlagsTextures(match.HomeTeam.TeamCountry, match.GuestTeam.TeamCountry);
        Kicker.Instance.SetUniform(_aiTeam.TeamCountry);
        var features = _competition.Features;
        GoalKeeperLevel.share.setLevel(MatchDifficulty.GetGoalkeeperAIDifficultyLevel(_aiTeam.Level, features.TeamDifficultyFactor, features.HalfLevelMaximum));
    }

    /// <summary>
    /// The ball back on its spot, the defending team dressed, then the kick: the user's swipe or
    /// the computer's strike.
    /// </summary>
    private void NextTurn()
    {
        Shoot.share.prepareNewTurn();
        if (OnNextTurn != null)
        {
            OnNextTurn(!_isUserTurn);
        }
        if (!_isEndless)
        {
            var defendingTeam = _isUserTurn ? _aiTeam : _userTeam;
            InMatchVisuals.SetWallTextures(defendingTeam.TeamCountry);
            InMatchVisuals.SetGoalkeeperTextures(defendingTeam.TeamCountry);
        }
        StrikeController.StrikeIsAllowed = _isUserTurn;
        if (_isUserTurn)
        {
            return;
        }
        if (OnAITurn != null)
        {
            OnAITurn();
        }
        _aiStrikeController.AIStrike();
    }

    private void OnShotFinished(Area area)
    {
        var goal = area == Area.Goal;
        if (_isUserTurn)
        {
            _userShots[_userKicks % TurnsPerMatch] = goal;
            _inMatchView.SetUserStatistics(_userShots, _userKicks++);
            if (goal)
            {
                _userGoals++;
                PlayerStatisticsHandler.IncrementScoredGoals();
            }
        }
        else
        {
            _aiShots[_aiKicks % TurnsPerMatch] = goal;
            _inMatchView.SetAIStatistics(_aiShots, _aiKicks++);
            if (goal)
            {
                _aiGoals++;
            }
        }
        ShowGoals(_inMatchView.UserGoalsCount, _inMatchView.AIGoalsCount);
        if (MatchIsOver(goal))
        {
            Invoke("FinishMatch", _turnDelay);
            return;
        }
        _isUserTurn = _isEndless || !_isUserTurn;
        Invoke("NextTurn", _turnDelay);
    }

    /// <summary>
    /// Endless: the first miss. Otherwise after a whole round, from TurnsPerMatch kicks a side on,
    /// unless a play-off match is tied, which goes on a round at a time.
    /// </summary>
    private bool MatchIsOver(bool goal)
    {
        if (_isEndless)
        {
            return !goal;
        }
        return _aiKicks == _userKicks && _userKicks >= TurnsPerMatch && (_userGoals != _aiGoals || !IsPlayOff);
    }

    private void FinishMatch()
    {
        StrikeController.StrikeIsAllowed = false;
        _result = _isEndless ? MatchResult.None
            : _userGoals > _aiGoals ? MatchResult.Won
            : _userGoals < _aiGoals ? MatchResult.Lose : MatchResult.Draw;
        if (_result == MatchResult.Won)
        {
            PlayerStatisticsHandler.IncrementMatchVictories();
        }
        if (_isEndless)
        {
            PlayerStatisticsHandler.IncrementTotalScore(_userGoals);
        }
        else
        {
            ShowTeam(_inMatchResultView.UserTeamName, _inMatchResultView.UserTeamIcon, _userTeam);
            ShowTeam(_inMatchResultView.AITeamName, _inMatchResultView.AITeamIcon, _aiTeam);
        }
        ShowGoals(_inMatchResultView.UserGoalsCount, _inMatchResultView.AIGoalsCount);
        _inMatchResultView.Initialize(_result, IsPlayOff);
        _inMatchResultView.Highlight(0);
    }

    #endregion

    #region Views

    private void SetMatchActive(bool isActive)
    {
        IsActive = isActive;
        _inMatchView.ControlCanvas.SetActive(isActive);
        _inMatchView.MenuCanvas.SetActive(!isActive);
    }

    private static void ShowTeam(Text name, Image icon, TeamModel team)
    {
        name.text = team.ShortName.ToUpper();
        icon.sprite = UIController.Instance.GetTeamUiIconByCountry(team.TeamCountry);
    }

    private void ShowGoals(Text userGoals, Text aiGoals)
    {
        userGoals.text = _userGoals.ToString();
        aiGoals.text = _isEndless ? "" : _aiGoals.ToString();
    }

    #endregion
}
