/*
 * Switches the menu between its screens and holds the shared look that views read through
 * Instance: highlight colour, font and icon sizes, and match result icons. Awake must run before
 * any Show call, because it builds the list that ShowScreen walks; it also wires both change-team
 * buttons. ShowScreen deactivates every listed screen and then activates the one asked for, while
 * the group stage mask is switched apart from that list. The result setters write texts and icons
 * onto the end-of-tournament screens from a team, statistics, features or a tournament. Team and
 * cup icons are picked by casting the enum to an index into arrays set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's screens, one shown at a time, and the shared look of the views: team icons,
/// highlight colours and sizes, match result icons.
/// </summary>
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Each UIController's Awake overwrites this, so the one that woke last wins; it stays null
    /// until one has woken.
    /// </summary>
    public static UIController Instance;

    #region Inspector

    /// <summary>
    /// Awake copies these sixteen fields into _screens, so a screen added here must be added there
    /// too, or ShowScreen will never hide it.
    /// </summary>
    [SerializeField]
    private GameObject _startScreen, _cupSelectionScreen, _leageSelectionScreen, _teamSelectionScreen,
        _groupStageScreen, _nextMatchScreen, _playOffScreen, _finalMatchScreen, _leageMainScreen,
        _leageMatchResultScreen, _friendlyMatchScreen, _optionsScreen, _storeScreen, _wonScreen,
        _secondPlaceScreen, _loseScreen;

    /// <summary>
    /// Not one of the sixteen screens, so ShowScreen leaves it as it is; only the two mask methods
    /// change it.
    /// </summary>
    [SerializeField]
    private GameObject _groupStageMask;
    [SerializeField]
    private Button _startPlayOffButton;
    /// <summary>
    /// Both buttons call the same handler, and UpdateChangeTeamFunctionAvailability shows or hides
    /// one of them per mode.
    /// </summary>
    [SerializeField]
    private Button _cupChangeTeamButton, _leageChangeTeamButton;

    /// <summary>
    /// SetCupStatisticsView fills this view and _loseTeamIcon together.
    /// </summary>
    [SerializeField]
    private CupStatisticsView _cupStatisticsView;
    [SerializeField]
    private Image _loseTeamIcon;
    [SerializeField]
    private Text _wonTeamName, _secondPlaceTeamName, _rewardHolder;
    [SerializeField]
    private Image _wonTeamIcon, _secondPlaceTeamIcon, _resultCupIcon;

    /// <summary>
    /// Indexed by (int)Tournament.
    /// </summary>
    [SerializeField]
    private Sprite[] _cupIcons;
    /// <summary>
    /// Indexed by (int)Country.
    /// </summary>
    [SerializeField]
    private Sprite[] _teamIcons;

    /// <summary>
    /// This value and the three below it are only exposed through the read-only properties; nothing
    /// in this class applies them.
    /// </summary>
    [SerializeField]
    private Color _highlightColor = Color.yellow;
    [SerializeField]
    private Color _defaultColor = Color.white;
    [SerializeField]
    private int _highlightFontSizeDelta = 4;
    [SerializeField]
    private float _highlightIconScaleFactor = 1.2f;

    [SerializeField]
    private Sprite _victoryMatchResultIcon, _drawMatchResultIcon, _defeatMatchResultIcon, _defaultMatchResultIcon;

    #endregion

    /// <summary>
    /// Every entry must be assigned in the inspector, since each ShowScreen call runs SetActive on
    /// all of them.
    /// </summary>
    private GameObject[] _screens;

    #region Properties

    public Button StartPlayOffButton { get { return _startPlayOffButton; } }
    public Color HighlightColor { get { return _highlightColor; } }
    public Color DefaultColor { get { return _defaultColor; } }
    public int HighlightFontSizeDelta { get { return _highlightFontSizeDelta; } }
    public float HighlightIconScaleFactor { get { return _highlightIconScaleFactor; } }
    public Sprite VictoryMatchResultIcon { get { return _victoryMatchResultIcon; } }
    public Sprite DrawMatchResultIcon { get { return _drawMatchResultIcon; } }
    public Sprite DefeatMatchResultIcon { get { return _defeatMatchResultIcon; } }
    public Sprite DefaultMatchResultIcon { get { return _defaultMatchResultIcon; } }

    #endregion

    private void Awake()
    {
        Instance = this;
        _screens = new[] { _startScreen, _cupSelectionScreen, _leageSelectionScreen, _teamSelectionScreen,
            _groupStageScreen, _nextMatchScreen, _playOffScreen, _finalMatchScreen, _leageMainScreen,
            _leageMatchResultScreen, _friendlyMatchScreen, _optionsScreen, _storeScreen, _wonScreen,
            _secondPlaceScreen, _loseScreen };
        // GameManager is looked up on the click, since the kept manager outlives this scene's.
        _cupChangeTeamButton.onClick.AddListener(() => GameManager.Instance.ChangeTeamOnStart());
        _leageChangeTeamButton.onClick.AddListener(() => GameManager.Instance.ChangeTeamOnStart());
    }

    #region Screens

    public void ShowStartScreen()
    {
        ShowScreen(_startScreen);
    }

    public void ShowCupSelectionScreen()
    {
        ShowScreen(_cupSelectionScreen);
    }

    public void ShowLeageSelectionScreen()
    {
        ShowScreen(_leageSelectionScreen);
    }

    public void ShowTeamSelectionScreen()
    {
        ShowScreen(_teamSelectionScreen);
    }

    public void ShowGroupStageScreen()
    {
        ShowScreen(_groupStageScreen);
    }

    public void ShowNextMatchScreen()
    {
        ShowScreen(_nextMatchScreen);
    }

    public void ShowPlayOffScreen()
    {
        ShowScreen(_playOffScreen);
    }

    public void ShowFinalMatchScreen()
    {
        ShowScreen(_finalMatchScreen);
    }

    public void ShowLeageMainScreen()
    {
        ShowScreen(_leageMainScreen);
    }

    public void ShowLeageMatchResultScreen()
    {
        ShowScreen(_leageMatchResultScreen);
    }

    public void ShowFriendlyMatchScreen()
    {
        ShowScreen(_friendlyMatchScreen);
    }

    public void ShowOptionsScreen()
    {
        ShowScreen(_optionsScreen);
    }

    public void ShowStoreScreen()
    {
        ShowScreen(_storeScreen);
    }

    public void ShowWonScreen()
    {
        ShowScreen(_wonScreen);
    }

    public void ShowSecondPlaceScreen()
    {
        ShowScreen(_secondPlaceScreen);
    }

    public void ShowLoseScreen()
    {
        ShowScreen(_loseScreen);
    }

    /// <summary>
    /// Deactivating the whole list first also hides the target itself, and the last line turns it
    /// back on, so asking for the screen already shown leaves it shown and every other screen
    /// hidden.
    /// </summary>
    private void ShowScreen(GameObject screen)
    {
        foreach (var other in _screens)
        {
            other.SetActive(false);
        }
        screen.SetActive(true);
    }

    /// <summary>
    /// Works on top of whichever screen is active, since the mask sits outside _screens.
    /// </summary>
    public void ActivateGroupStageMask()
    {
        _groupStageMask.SetActive(true);
    }

    public void DeactivateGroupStageMask()
    {
        _groupStageMask.SetActive(false);
    }

    #endregion

    #region Results

    /// <summary>
    /// Writes the four counts as text and sets _loseTeamIcon from the country passed in, not from
    /// the statistics.
    /// </summary>
    public void SetCupStatisticsView(CompetitionStatistics statistics, Country country)
    {
        _cupStatisticsView.MatchesValue.text = statistics.Matches.ToString();
        _cupStatisticsView.ShotsValue.text = statistics.Shots.ToString();
        _cupStatisticsView.MissesValue.text = statistics.Missed.ToString();
        _cupStatisticsView.GoalsValue.text = statistics.Goals.ToString();
        _loseTeamIcon.sprite = GetTeamUiIconByCountry(country);
    }

    /// <summary>
    /// Upper-cases the name, so "Brazil" shows as "BRAZIL", and picks the icon by the team's
    /// country.
    /// </summary>
    public void SetWonTeamInfo(TeamModel team)
    {
        _wonTeamName.text = team.Name.ToUpper();
        _wonTeamIcon.sprite = GetTeamUiIconByCountry(team.TeamCountry);
    }

    public void SetSecondPlaceTeamInfo(TeamModel team)
    {
        _secondPlaceTeamName.text = team.Name.ToUpper();
        _secondPlaceTeamIcon.sprite = GetTeamUiIconByCountry(team.TeamCountry);
    }

    /// <summary>
    /// The reward is shown as the plain ToString of its value.
    /// </summary>
    public void SetRweardInfo(CompetitionFeatures features)
    {
        _rewardHolder.text = features.Reward.ToString();
    }

    /// <summary>
    /// The enum's number is the index, so _cupIcons must list one icon per value in the enum's
    /// order; a value past the array's end throws IndexOutOfRangeException.
    /// </summary>
    public void SetIconInResultScreen(Tournament tournament)
    {
        _resultCupIcon.sprite = _cupIcons[(int)tournament];
    }

    #endregion

    /// <summary>
    /// The mode's change-team button shows only while the user's team has played no match.
    /// </summary>
    public void UpdateChangeTeamFunctionAvailability(TeamModel team, GameMode mode)
    {
        // Any mode other than Cup uses the league button.
        var button = mode == GameMode.Cup ? _cupChangeTeamButton : _leageChangeTeamButton;
        // Hiding works by deactivating the button's GameObject, so a hidden button takes no
        // clicks; after one match, Matches is 1 and the button hides.
        button.gameObject.SetActive(team.Matches == 0);
    }

    public Sprite GetTeamUiIconByCountry(Country country)
    {
        // The same index rule holds here: _teamIcons must list one icon per Country value, in the
        // enum's order.
        return _teamIcons[(int)country];
    }
}
