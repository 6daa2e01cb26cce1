/*
 * Updates the in-match HUD, where each team has a row of shot images whose sprites show scored,
 * missed or not yet taken. ResetMatchStatistics puts every slot back to the not-taken sprite.
 * SetUserStatistics and SetAIStatistics then mark one slot per turn from the team's shot results.
 * Canvases, icons, names and goal counters are exposed for other code to set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchView
{
    #region FIELDS AND PROPERTIES

    [SerializeField]
    private GameObject _controlCanvas;

    [SerializeField]
    private GameObject _menuCanvas;

    [SerializeField]
    private Image _userTeamIcon;

    [SerializeField]
    private Image _aiTeamIcon;

    [SerializeField]
    private Text _userTeamName;

    [SerializeField]
    private Text _aiTeamName;

    [SerializeField]
    private Image[] _userTeamShots;

    [SerializeField]
    private Image[] _aiTeamShots;

    [SerializeField]
    private Image[] _userCompletedShots;

    [SerializeField]
    private Image[] _aiCompletedShots;

    [SerializeField]
    private Text _userGoalsCount;

    [SerializeField]
    private Text _aiGoalsCount;

    /// <summary>
    /// The three shot states: in goal, missed, and not yet taken (the sprite used on reset).
    /// </summary>
    [SerializeField]
    private Sprite _shotInGoal;

    [SerializeField]
    private Sprite _shotMissed;

    [SerializeField]
    private Sprite _shotAbsend;

    public GameObject ControlCanvas
    {
        get
        {
            return _controlCanvas;
        }
    }

    public GameObject MenuCanvas
    {
        get
        {
            return _menuCanvas;
        }
    }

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
            return _userGoalsCount;
        }
    }

    public Text AIGoalsCount
    {
        get
        {
            return _aiGoalsCount;
        }
    }

    #endregion

    /// <summary>
    /// Only the shot rows are reset; names, icons and goal counters keep their current text.
    /// </summary>
    public void ResetMatchStatistics()
    {
        ResetShots(_userTeamShots);
        ResetShots(_aiTeamShots);
    }

    public void SetUserStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_userTeamShots, shotInfos, _userCompletedShots, turn);
    }

    public void SetAIStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_aiTeamShots, shotInfos, _aiCompletedShots, turn);
    }

    /// <summary>
    /// Turns past the first TurnsPerMatch wrap around the row, because the index is the turn minus
    /// whole multiples of TurnsPerMatch: turn TurnsPerMatch+2 writes slot 2. The same wrapped index
    /// reads shotInfos, so shotInfos holds one flag per slot, with true meaning a goal.
    /// </summary>
    private void SetShot(IList<Image> shotViews, IList<bool> shotInfos, IList<Image> completedShots, int turn)
    {
        if (turn > MatchLogic.TurnsPerMatch - 1)
        {
            shotViews[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)].sprite = shotInfos[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)] ? _shotInGoal : _shotMissed;
        }
        else
        {
            shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
        }
    }

    /// <summary>
    /// Gives every image the not-taken sprite; an empty list does nothing.
    /// </summary>
    private void ResetShots(IList<Image> shotViews)
    {
        for (var i = 0; i < shotViews.Count; i++)
        {
            shotViews[i].sprite = _shotAbsend;
        }
    }

    /// <summary>
    /// Hides each image's GameObject instead of changing its sprite.
    /// </summary>
    private void ResetCompletedShots(IList<Image> shotViews)
    {
        for (var i = 0; i < shotViews.Count; i++)
        {
            shotViews[i].gameObject.SetActive(false);
        }
    }
}
