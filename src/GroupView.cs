/*
 * Holds one group table's label and its row views, and exposes them so other code can fill each
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupView : MonoBehaviour
{
    #region FIELDS AND PROPERTIES
    
    [SerializeField]
    private Text _groupLabel;

    /// <summary>
    /// Defaults to CupParameters.TeamsInGroup empty slots; serialized inspector data replaces this
    /// array when the component loads.
    /// </summary>
    [SerializeField]
    private TeamInGroupView[] _teamsInGroup =
        new TeamInGroupView[CupParameters.TeamsInGroup];

    public TeamInGroupView[] TeamsInGroup
    {
        get
        {
            return _teamsInGroup;
        }
    }

    public Text GroupLabel
    {
        get
        {
            return _groupLabel;
        }
    }
    #endregion
}
