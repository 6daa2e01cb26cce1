/*
 * Groups the cup screen's UI references so that one serialized object hands out the current match
 * card, the group table and the play-off bracket views, and sets the cup title text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CupView
{
    #region FIELDS AND PROPERTIES

    [SerializeField]
    private Text _titleHolder;

    [SerializeField]
    private MatchView _currentMatchView;

    [SerializeField]
    private GroupView _groupView;

    [SerializeField]
    private PlayOffView _playOffView;

    public MatchView Match
    {
        get
        {
            return _currentMatchView;
        }
    }

    public GroupView Group
    {
        get
        {
            return _groupView;
        }
    }

    public PlayOffView PlayOff
    {
        get
        {
            return _playOffView;
        }
    }
    #endregion

    /// <summary>
    /// Writes the string into the assigned Text, so the Text must be assigned in the inspector
    /// before this is called.
    /// </summary>
    public void SetCupTitle(string title)
    {
        _titleHolder.text = title;
    }
}
