/*
 * One row of a group table, whose setters write the position, icon, name and the match, win, draw,
 * loss and point counts as text. Highlight restyles the name and enlarges the icon, and is tracked
 * by IsHighlighted so a repeat call does nothing. UnHighlight restores the name and icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TeamInGroupView : IHighlightable
{
    #region FIELDS AND PROPERTIES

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

    /// <summary>
    /// Set by Highlight and UnHighlight; stops the font and scale change from being applied twice.
    /// </summary>
    public bool IsHighlighted { get; set; }

    #endregion

    #region Set TeamInGroup View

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
        _nameHolder.text = name;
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

    /// <summary>
    /// The index is ignored, because a row has only one team to highlight.
    /// </summary>
    public void Highlight(int index)
    {
        if (IsHighlighted)
        {
            return;
        }

        HighlightField(_nameHolder);
        HighlightIcon(_iconHolder);
        IsHighlighted = true;
    }

    /// <summary>
    /// Runs even when the row is not highlighted, so each unmatched call shrinks the font by one
    /// more step.
    /// </summary>
    public void UnHighlight(int index)
    {
        UnHighlightField(_nameHolder);
        UnHighlightIcon(_iconHolder);
        IsHighlighted = false;
    }

    #region Methods which set a highlight state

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
    /// Multiplies the current X and Y scale by HighlightIconScaleFactor; for example, a factor of
    /// 1.2 takes a scale of 1 to 1.2.
    /// </summary>
    private void HighlightIcon(Image icon)
    {
        var localScale = icon.rectTransform.localScale;
        var scaleFactor = UIController.Instance.HighlightIconScaleFactor;

        icon.rectTransform.localScale =
            new Vector3(localScale.x * scaleFactor,
                localScale.y * scaleFactor);
    }

    /// <summary>
    /// Sets the scale back to 1 instead of dividing by the factor, so the icon returns to its
    /// original size only if it started at unit scale.
    /// </summary>
    private void UnHighlightIcon(Image icon)
    {
        icon.rectTransform.localScale = new Vector3(1, 1);
    }

    #endregion
}
