/*
 * Drives the end-of-match result screen. Initialize picks the title, conclusion, ad panel and
 * continue button from the result and from whether the match was a play-off, then shows the
 * screen. Team icons, names and scores are exposed for other code to fill. Highlight and
 * UnHighlight restyle one of the two team names using colors and sizes from UIController. All text
 * fields are serialized, so values set in the inspector replace the defaults shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchResultView : IHighlightable
{
    #region FIELDS AND PROPERTIES

    [Header("ResultScreen")]
    [SerializeField]
    private GameObject _resultScreen;

    [SerializeField]
    private Text _resultTitle;

    [SerializeField]
    private Text _resultConclusion;

    [Header("Teams Stats")]
    [SerializeField]
    private Image _userTeamIcon;

    [SerializeField]
    private Image _aiTeamIcon;

    [SerializeField]
    private Text _userTeamName;

    [SerializeField]
    private Text _aiTeamName;

    [SerializeField]
    private Text _userTeamScore;

    [SerializeField]
    private Text _aiTeamScore;

    [Header("Ad Panel")]
    [SerializeField]
    private GameObject _adPanel;

    [Header("Continue Buttons")]
    [SerializeField]
    private GameObject _victoryButton;

    [SerializeField]
    private GameObject _loseAndDrawButton;

    /// <summary>
    /// Default title texts; each can be overridden in the inspector.
    /// </summary>
    [Header("Result Title")]
    [SerializeField]
    private string _winTitle = "YOU WON";

    [SerializeField]
    private string _loseTitle = "YOU LOSE";

    [SerializeField]
    private string _drawTitle = "DRAW";

    /// <summary>
    /// Conclusion texts, chosen by stage and result in SetGroupStageConclusion and
    /// SetPlayOffConclusion.
    /// </summary>
    [Header("Result conclusion")]
    [SerializeField]
    private string _groupStageWinConclusion = "+3 POINTS";

    [SerializeField]
    private string _groupStageLoseConclusion = "0 POINTS";

    [SerializeField]
    private string _groupStageDrawConclusion = "1 POINT";

    [SerializeField]
    private string _playOffStageWinConclusion = "YOU GO TO THE NEXT STAGE";

    [SerializeField]
    private string _playOffStageLoseConclusion = "YOU ARE KICKED OF";

    public Image UserTeamIcon
    {
        get
        {
            return _userTeamIcon;
        }
    }

    public Image AITeamIcon
    {
        get
        {
            return _aiTeamIcon;
        }
    }

    public Text UserTeamName
    {
        get
        {
            return _userTeamName;
        }
    }

    public Text AITeamName
    {
        get
        {
            return _aiTeamName;
        }
    }

    public Text UserGoalsCount
    {
        get
        {
            return _userTeamScore;
        }
    }

    public Text AIGoalsCount
    {
        get
        {
            return _aiTeamScore;
        }
    }

    #endregion

    /// <summary>
    /// Activate runs last, so the screen appears with every text and button already set. Where a
    /// case writes nothing, such as None in either stage or Draw in a play-off, the text from the
    /// previous call stays.
    /// </summary>
    public void Initialize(MatchResult matchResult, bool inPlayOff)
    {
        SetResultTitle(matchResult);
        SetResultConclusion(matchResult, inPlayOff);
        SetAdPanel(matchResult);
        SetContinueButton(matchResult);
        Activate();
    }

    private void Activate()
    {
        _resultScreen.SetActive(true);
    }

    public void Deactivate()
    {
        _resultScreen.SetActive(false);
    }

    /// <summary>
    /// None writes nothing, so the previous title stays on screen; values outside the enum throw.
    /// </summary>
    private void SetResultTitle(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultTitle.text = _winTitle;
                break;
            case MatchResult.Lose:
                _resultTitle.text = _loseTitle;
                break;
            case MatchResult.Draw:
                _resultTitle.text = _drawTitle;
                break;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    /// <summary>
    /// A false inPlayOff selects the points-based texts, and a true one selects the knockout texts.
    /// </summary>
    private void SetResultConclusion(MatchResult matchResult, bool inPlayOff)
    {
        if (!inPlayOff)
        {
            SetGroupStageConclusion(matchResult);
        }
        else
        {
            SetPlayOffConclusion(matchResult);
        }
    }

    private void SetGroupStageConclusion(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultConclusion.text = _groupStageWinConclusion;
                break;
            case MatchResult.Lose:
                _resultConclusion.text = _groupStageLoseConclusion;
                break;
            case MatchResult.Draw:
                _resultConclusion.text = _groupStageDrawConclusion;
                break;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    /// <summary>
    /// Draw and None leave the previous conclusion text unchanged.
    /// </summary>
    private void SetPlayOffConclusion(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultConclusion.text = _playOffStageWinConclusion;
                break;
            case MatchResult.Lose:
                _resultConclusion.text = _playOffStageLoseConclusion;
                break;
            case MatchResult.Draw:
                break;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    /// <summary>
    /// Shown only when MatchLogic allows a restart and the user did not win: a Draw with restart
    /// allowed shows it, and a Won never does.
    /// </summary>
    private void SetAdPanel(MatchResult matchResult)
    {
        _adPanel.SetActive(MatchLogic.Instance.RestartIsAllowed
                              && matchResult != MatchResult.Won);
    }

    /// <summary>
    /// On a win the victory button is shown and the lose/draw button hidden. Otherwise the victory
    /// button is hidden and the lose/draw button is shown.
    /// </summary>
    private void SetContinueButton(MatchResult matchResult)
    {
        if (matchResult == MatchResult.Won)
        {
            _victoryButton.SetActive(true);
            _loseAndDrawButton.SetActive(false);
            return;
        }

        _victoryButton.SetActive(false);
        _loseAndDrawButton.SetActive(true);
    }

    /// <summary>
    /// Tints the text with UIController's highlight color and grows its font by
    /// HighlightFontSizeDelta. UnHighlightField reverses both, so the calls must come in pairs to
    /// return to the original size.
    /// </summary>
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

    /// <summary>
    /// Index 0 selects the user team name and any other value selects the AI team name. No guard
    /// stops a second highlight, so a second call grows the font again.
    /// </summary>
    public void Highlight(int index)
    {
        if (index == 0)
            HighlightField(_userTeamName);
        else
            HighlightField(_aiTeamName);
    }

    /// <summary>
    /// Subtracts the size delta without checking, so call it only for a name that was highlighted
    /// earlier.
    /// </summary>
    public void UnHighlight(int index)
    {
        if (index == 0)
            UnHighlightField(_userTeamName);
        else
            UnHighlightField(_aiTeamName);
    }
}
