/*
 * Persistent controller that routes the game-mode choice, the competition lifecycle and match flow
 * to the UI and competition singletons. Start subscribes its handlers to static events from Cup,
 * Leage, FriendlyMatch, MatchLogic, UnityAds and CompetitionActivator, so most methods run as
 * reactions rather than direct calls. The chosen GameMode is stored with its matching ICompetition
 * singleton, and each end-of-tournament handler reads that competition before deleting its save.
 * Pausing, resuming and leaving a match set Time.timeScale to 0 or 1.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton set by the first instance to wake; a later duplicate destroys its own GameObject.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Raised from BackToMenuCoroutine just before the menu scene is requested; nothing is raised
    /// when there are no listeners.
    /// </summary>
    public static event Action OnShowAd;

    private Tournament _currentCupTournament;
    private Tournament _currentLeageTournament;
    private GameMode _currentGameMode;
    /// <summary>
    /// Singleton matching _currentGameMode. It stays null until OnGameModeChosen runs, and
    /// activation, the result handlers and DeleteCompetition all dereference it.
    /// </summary>
    private ICompetition _currentCompetition;

    /// <summary>
    /// True only when the cup marker equals 1 and the cup save file is present; either one alone is
    /// not treated as a resumable game.
    /// </summary>
    public bool CupGameSavesExist { get { return Cup.Instance.CupMarker == 1 && DataManagingUtility<CupData>.DataExists("/Cup_save.binary"); } }
    public bool LeageGameSavesExist { get { return Leage.Instance.LeageMarker == 1 && DataManagingUtility<LeageData>.DataExists("/Leage_save.binary"); } }
    public ICompetition CurrentCompetition { get { return _currentCompetition; } }
    public GameMode CurrentGameMode { get { return _currentGameMode; } }
    public Tournament CurrentCupTournament { get { return _currentCupTournament; } }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyObject(gameObject);
        }
        UIController.Instance.ShowStartScreen();
    }

    private void RaiseInitializers()
    {
        AchievementsHandler.InitializeAchievementsData();
        PlayerStatisticsHandler.InitializeStatisticsData();
    }

    void Start()
    {
        // Statistics are loaded before any subscription exists, so handlers such as
        // ProcessCupGameSaves can read PlayerStatisticsHandler without finding its statistics
        // object null.
        RaiseInitializers();
        SignForCupEvents();
        SignForInMatchEvents();
        SignForGAEvents();
        SignForFriendlyMatchEvents();
        SignForLeageEvents();
        CompetitionActivator.OnMenuSceneLoaded += ActivateCurrentGameMode;
    }

    private void SignForInMatchEvents()
    {
        MatchLogic.OnMatchCompleted += OnMatchFinished;
        UnityAds.OnSuccess += RestartMatch;
    }

    private void SignForCupEvents()
    {
        Cup.OnCupStarted += StartCup;
        Cup.OnGroupStageCompleted += ConcludeGroupStage;
        Cup.OnPlayOffStageStarted += GoToExistingPlayOff;
        Cup.OnFinalMatchLeft += GoToFinalMatch;
        Cup.OnUserLose += OnLose;
        Cup.OnUserWon += OnWon;
        Cup.OnUserTookSecondPlace += OnSecondPlace;
    }

    private void SignForFriendlyMatchEvents()
    {
        FriendlyMatch.OnFriendlyMatchStarted += StartFriendlyMatch;
    }

    private void SignForLeageEvents()
    {
        Leage.OnLeageStarted += StartLeage;
        Leage.OnUserLose += OnLose;
        Leage.OnUserTookSecondPlace += OnSecondPlace;
        Leage.OnUserWon += OnWon;
    }

    private void SignForGAEvents()
    {
        Cup.OnMatchCompleted += GoogleAnalyticsBridge.LogCupStage;
    }

    public void OnGameModeChosen(GameMode gameMode)
    {
        SetCurrentGameMode(gameMode);
        SetCurrentCompetition(gameMode);
    }

    public void ActivateCurrentGameMode()
    {
        // Activates the competition stored before the scene load, then reruns OnGameModeChosen
        // with the same mode so _currentCompetition is reassigned from that mode's current
        // Instance. With no mode ever chosen, the call on a null competition throws
        // NullReferenceException.
        ActivateCompetition(_currentCompetition);
        OnGameModeChosen(_currentGameMode);
    }

    private void ActivateCompetition(ICompetition competition)
    {
        competition.Activate();
    }

    private void SetCurrentGameMode(GameMode gameMode)
    {
        _currentGameMode = gameMode;
    }

    private void SetCurrentCompetition(GameMode gameMode)
    {
        // Maps each GameMode to its singleton; for example GameMode.Leage stores Leage.Instance.
        // Any other value throws after OnGameModeChosen has already updated _currentGameMode,
        // leaving the previous competition in place.
        switch (gameMode)
        {
            case GameMode.Cup:
                _currentCompetition = Cup.Instance;
                break;

            case GameMode.Leage:
                _currentCompetition = Leage.Instance;
                break;

            case GameMode.Friendly:
                _currentCompetition = FriendlyMatch.Instance;
                break;

            case GameMode.Endless:
                _currentCompetition = EndlessMatch.Instance;
                break;

            default:
                throw new ArgumentOutOfRangeException("gameMode", gameMode, null);
        }
    }

    public void InitializeCurrentCupTournament(Tournament tournament)
    {
        _currentCupTournament = tournament;
    }

    public void StartFriendlyMatch()
    {
        UIController.Instance.ShowFriendlyMatchScreen();
        FriendlyMatch.Instance.PrepareFriendlyMatch();
    }

    public void StartCup()
    {
        ProcessCupGameSaves(_currentCupTournament);
    }

    public void StartLeage()
    {
        ProcessLeageGameSaves();
    }

    private void ProcessLeageGameSaves()
    {
        // A saved league resumes straight into the league screen; otherwise the player picks a
        // team first.
        if (LeageGameSavesExist)
        {
            ContinueLeage();
        }
        else
        {
            GoToTeamSelection();
        }
    }

    public void StartNewLeage()
    {
        // Removes the current competition's save before the new league starts, so the old save
        // cannot be resumed afterwards.
        DeleteCompetition();
        Leage.Instance.StartNewLeage();
        UIController.Instance.ShowLeageMainScreen();
    }

    private void ContinueLeage()
    {
        UIController.Instance.ShowLeageMainScreen();
        Leage.Instance.ContinueLeage();
    }

    private void ProcessCupGameSaves(Tournament tournament)
    {
        // Resumes only when a cup save exists and the tournament given to
        // InitializeCurrentCupTournament equals the one recorded in player statistics. A different
        // cup goes to team selection even when a save exists.
        if (CupGameSavesExist && _currentCupTournament == PlayerStatisticsHandler.GetCurrentCupTournament())
        {
            ContinueCup();
        }
        else
        {
            GoToTeamSelection();
        }
    }

    public void GoToTeamSelection()
    {
        UIController.Instance.ShowTeamSelectionScreen();
    }

    public void GoToCupSelection()
    {
        UIController.Instance.ShowCupSelectionScreen();
        TournamentsStorage.Instance.InitializeCupFeatures();
        TournamentsStorage.Instance.InitializeTournamentViews();
    }

    public void GoToLeageSelection()
    {
        UIController.Instance.ShowLeageSelectionScreen();
    }

    public void StartNewCup()
    {
        // Wipes the previous save, starts the cup, then returns the play-off button to its
        // group-stage role.
        DeleteCompetition();
        Cup.Instance.StartNewCup();
        UIController.Instance.ShowGroupStageScreen();
        ResetGroupStageMode();
    }

    public void StartCupAgain()
    {
        UIController.Instance.ShowStartScreen();
    }

    public void ContinueCup()
    {
        UIController.Instance.ShowGroupStageScreen();
        // The button is wired to GoToNextCupMatch before the cup resumes, so a ConcludeGroupStage
        // call made during ContinueCup would still leave it on the play-off listener.
        ResetGroupStageMode();
        Cup.Instance.ContinueCup();
    }

    public void ChangeTeamOnStart()
    {
        DeleteCompetition();
        GoToTeamSelection();
    }

    public void GoToNextCupMatch()
    {
        UIController.Instance.ShowNextMatchScreen();
        Cup.Instance.CheckForFinalMatch();
    }

    public void ConcludeGroupStage()
    {
        UIController.Instance.ActivateGroupStageMask();
        // RemoveAllListeners clears only listeners added from code, so the button's code handler
        // becomes StartNewPlayOff alone. ResetGroupStageMode swaps it back to GoToNextCupMatch.
        UIController.Instance.StartPlayOffButton.onClick.RemoveAllListeners();
        UIController.Instance.StartPlayOffButton.onClick.AddListener(StartNewPlayOff);

    }

    public void ResetGroupStageMode()
    {
        UIController.Instance.DeactivateGroupStageMask();
        UIController.Instance.StartPlayOffButton.onClick.RemoveAllListeners();
        UIController.Instance.StartPlayOffButton.onClick.AddListener(GoToNextCupMatch);
    }

    public void GoToExistingPlayOff()
    {
        UIController.Instance.ShowPlayOffScreen();
    }

    private void StartNewPlayOff()
    {
        UIController.Instance.ShowPlayOffScreen();
        Cup.Instance.StartPlayOff();
    }

    public void GoToFinalMatch()
    {
        UIController.Instance.ShowFinalMatchScreen();
    }

    public void GoToOptions()
    {
        UIController.Instance.ShowOptionsScreen();
    }

    public void GoToStore()
    {
        UIController.Instance.ShowStoreScreen();
    }

    public void StartMatch()
    {
        LevelLoader.Instance.LoadGame();
    }

    public void SimulateMatch()
    {
        Leage.Instance.SkipMatch();
        UIController.Instance.ShowLeageMatchResultScreen();
    }

    public void QuitMatch()
    {
        // A match left while paused must not leave the menu and the next match with time stopped.
        TurnOnTime();
        LevelLoader.Instance.LoadMenu();
    }

    public void PauseMatch()
    {
        // Time scale 0 freezes scaled time, which covers physics and scaled deltaTime, while
        // MatchLogic is deactivated. ContinueMatch reverses both steps.
        StopTime();
        MatchLogic.DeactivateMatch();
    }

    public void ContinueMatch()
    {
        TurnOnTime();
        MatchLogic.ActivateMatch();
    }

    public void RestartMatch(WatchAdReason reason)
    {
        // UnityAds.OnSuccess is shared with other reasons, and PlayerStatisticsHandler handles
        // FreeCoins. Only the extra-life ad restarts the match, and further restarts are then
        // disallowed.
        if (reason != WatchAdReason.GetExtraLive)
        {
            return;
        }
        MatchLogic.Instance.RestartMatch();
        MatchLogic.Instance.RestartIsAllowed = false;
    }

    private void OnLose()
    {
        // Data is pushed to the lose screen before DeleteCompetition. Deletion runs last in every
        // result handler so the competition's data is still readable.
        UIController.Instance.SetCupStatisticsView(_currentCompetition.Statistics, CurrentCompetition.UserTeamModel.TeamCountry);
        UIController.Instance.ShowLoseScreen();
        DeleteCompetition();
    }

    private void OnWon()
    {
        UIController.Instance.SetWonTeamInfo(_currentCompetition.UserTeamModel);
        // Gold is recorded and saved, then the reward is added to currency; a reward of 500, for
        // example, raises the count by 500 and fires OnCurrencyCountChanged.
        UpdateCompetitionFeatures(TournamentResult.Gold);
        PlayerStatisticsHandler.IncrementCurrencyCount(_currentCompetition.Features.Reward);
        UIController.Instance.SetRweardInfo(_currentCompetition.Features);
        UIController.Instance.SetIconInResultScreen(_currentCompetition.Features.TournamentType);
        PlayerStatisticsHandler.IncrementTournamentVictories();
        UIController.Instance.ShowWonScreen();
        DeleteCompetition();
    }

    private void OnSecondPlace()
    {
        UIController.Instance.SetSecondPlaceTeamInfo(_currentCompetition.UserTeamModel);
        // Silver is recorded, but unlike OnWon no currency or tournament victory is granted.
        UpdateCompetitionFeatures(TournamentResult.Silver);
        UIController.Instance.ShowSecondPlaceScreen();
        DeleteCompetition();
    }

    private void UpdateCompetitionFeatures(TournamentResult tournamentResult)
    {
        _currentCompetition.SetCompetitionResult(tournamentResult);
        _currentCompetition.SaveCompetitionFeatures();
    }

    private void DeleteCompetition()
    {
        _currentCompetition.DeleteCompetition();
    }

    public void BackToMenu()
    {
        // Time is restored before the coroutine starts. OnMatchFinished calls this right after
        // StopTime, so the zero time scale does not carry into the menu.
        TurnOnTime();
        StartCoroutine(BackToMenuCoroutine());
    }

    private IEnumerator BackToMenuCoroutine()
    {
        // Defers the ad and the menu load to a later frame instead of running them inside the
        // caller's call stack.
        yield return new WaitForSeconds(0);
        if (OnShowAd != null)
        {
            OnShowAd();
        }
        LevelLoader.Instance.LoadMenu();
    }

    private void OnMatchFinished()
    {
        StopTime();
        BackToMenu();
    }

    private void StopTime()
    {
        Time.timeScale = 0;
    }

    private void TurnOnTime()
    {
        Time.timeScale = 1;
    }
}
