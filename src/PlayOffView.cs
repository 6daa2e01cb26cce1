/*
 * Holds the match card arrays for each play-off round, from the first stage through the
 * quarter-finals to the final, and exposes them so other code can fill each card.
 */
using UnityEngine;

public class PlayOffView : MonoBehaviour
{
    #region FIELDS AND PROPERTIES

    [SerializeField]
    private MatchView[] _firstPlayOffStageMatchViews;
    [SerializeField]
    private MatchView[] _secondPlayOffStageMatchViews;
    [SerializeField]
    private MatchView[] _quaterFinalMatchViews;
    /// <summary>
    /// The final is also an array, so it is read by index like the other rounds.
    /// </summary>
    [SerializeField]
    private MatchView[] _finalMatchView;

    public MatchView[] FirstPlayOffStageMatchViews
    {
        get
        {
            return _firstPlayOffStageMatchViews;
        }
    }

    public MatchView[] SecondPlayOffStageMatchViews
    {
        get
        {
            return _secondPlayOffStageMatchViews;
        }
    }

    public MatchView[] QuaterFinalMatchViews
    {
        get
        {
            return _quaterFinalMatchViews;
        }
    }

    public MatchView[] FinalMatchView
    {
        get
        {
            return _finalMatchView;
        }
    }

    #endregion
}
