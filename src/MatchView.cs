/*
 * Shows one match card. Initialize fills both sides' icon, upper-case short name and result icon
 * from a Match, and SetMask can cover the losing side. Highlight and UnHighlight restyle a side's
 * name, with 0 meaning home. Highlighting first clears whichever name already has the highlight
 * color, so after a Highlight call only one side is styled. Colors, sizes and icons come from
 * UIController.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchView : MonoBehaviour, IHighlightable
{
    #region FIELDS AND PROPERTIES

    [SerializeField]
    private Image _homeTeamIconHolder;
    [SerializeField]
    private Image _guestTeamIconHolder;
    [SerializeField]
    private Text _homeTeamNameHolder;
    [SerializeField]
    private Text _guestTeamNameHolder;
    [SerializeField]
    private Image _homeTeamScoreHolder;
    [SerializeField]
    private Image _guestTeamScoreHolder;
    [SerializeField]
    private GameObject _homeMatchResultMask;
    [SerializeField]
    private GameObject _guestMatchResultMask;

    #endregion

    #region Match Initialize
    /// <summary>
    /// Looks up icons by country through UIController. SetMatchResult runs last and skips a None
    /// result, so an unplayed match keeps the result icons already shown.
    /// </summary>
    public void Initialize(Match<TeamModel> match, bool useShortNames)
    {
        var homeTeamName = match.HomeTeam.ShortName.ToUpper();
        var guestTeamName = match.GuestTeam.ShortName.ToUpper();

        SetHomeTeamIcon(UIController.Instance.GetTeamUiIconByCountry(match.HomeTeam.TeamCountry));
        SetHomeTeamName(homeTeamName);

        SetGuestTeamIcon(UIController.Instance.GetTeamUiIconByCountry(match.GuestTeam.TeamCountry));
        SetGuestTeamName(guestTeamName);
        SetMatchResult(match.Result);
    }
    #endregion

    #region View Activation

    /// <summary>
    /// Shows or hides the whole card's GameObject.
    /// </summary>
    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }

    #endregion

    #region Icon and Text set method

    public void SetHomeTeamIcon(Sprite icon)
    {
        _homeTeamIconHolder.sprite = icon;
    }

    public void SetGuestTeamIcon(Sprite icon)
    {
        _guestTeamIconHolder.sprite = icon;
    }

    public void SetHomeTeamName(string name)
    {
        _homeTeamNameHolder.text = name;
    }

    public void SetGuestTeamName(string name)
    {
        _guestTeamNameHolder.text = name;
    }

    #endregion
    
    /// <summary>
    /// Clears any highlighted name before highlighting, so switching from home to guest leaves only
    /// the guest name styled. Highlighting the same side twice is reset first and highlighted
    /// again, so it keeps a single size step.
    /// </summary>
    public void Highlight(int index)
    {
        if (index == 0)
        {
            ResetFieldsHighlightState();
            HighlightField(_homeTeamNameHolder);
        }
        else
        {
            ResetFieldsHighlightState();
            HighlightField(_guestTeamNameHolder);
        }
    }

    /// <summary>
    /// No check is made; the delta is subtracted even for a name that is not highlighted.
    /// </summary>
    public void UnHighlight(int index)
    {
        if (index == 0)
        {
            UnHighlightField(_homeTeamNameHolder);
        }
        else
        {
            UnHighlightField(_guestTeamNameHolder);
        }
    }

    private void ResetFieldsHighlightState()
    {
        ProcessFieldState(_homeTeamNameHolder);
        ProcessFieldState(_guestTeamNameHolder);
    }

    private void ProcessFieldState(Text field)
    {
        if (IsHighlighted(field))
            UnHighlightField(field);
    }

    /// <summary>
    /// Infers highlight state from exact color equality with UIController's highlight color, so a
    /// name recolored elsewhere to that color counts as highlighted.
    /// </summary>
    private bool IsHighlighted(Graphic field)
    {
        return field.color == UIController.Instance.HighlightColor;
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

    /// <summary>
    /// Multiplies the current X and Y scale by HighlightIconScaleFactor, so repeated calls
    /// compound.
    /// </summary>
    private void HighlightIcon(Image icon)
    {
        var localScale = icon.rectTransform.localScale;
        var scaleFactor = UIController.Instance.HighlightIconScaleFactor;

        icon.rectTransform.localScale =
            new Vector3(localScale.x * scaleFactor,
                localScale.y * scaleFactor);
    }

    #region Methods which setting a view for a Match reaction

    /// <summary>
    /// Each side gets the icon of the result from its own view, so a draw sets both to the draw
    /// icon. None leaves them as they are.
    /// </summary>
    public void SetMatchResult(MatchResult matchResult)
    {

        if (matchResult == MatchResult.None)
            return;

        _homeTeamScoreHolder.sprite = GetScoreIcon(matchResult);
        _guestTeamScoreHolder.sprite = GetScoreIcon(Match<TeamModel>.ReverseMatchResult(matchResult));
    }

    #endregion

    #region Methods which setting a mask for a Match reaction

    /// <summary>
    /// Masks cover the losing side: Won covers the guest and Lose covers the home side. Draw and
    /// None change nothing, and no branch hides a mask, so a card reused for another match keeps
    /// masks already shown. If either mask is missing, this does nothing; the check uses Unity's
    /// null test for unassigned or destroyed objects.
    /// </summary>
    public void SetMask(MatchResult matchResult)
    {
        if (!_homeMatchResultMask || !_guestMatchResultMask)
            return;

        if (matchResult == MatchResult.Won)
            _guestMatchResultMask.SetActive(true);

        if (matchResult == MatchResult.Lose)
            _homeMatchResultMask.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Maps each result to its UIController icon, with None mapping to the default icon; values
    /// outside the enum throw.
    /// </summary>
    private Sprite GetScoreIcon(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                return UIController.Instance.VictoryMatchResultIcon;
            case MatchResult.Draw:
                return UIController.Instance.DrawMatchResultIcon;
            case MatchResult.Lose:
                return UIController.Instance.DefeatMatchResultIcon;
            case MatchResult.None:
                return UIController.Instance.DefaultMatchResultIcon;
            default:
                throw new System.ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }
}
