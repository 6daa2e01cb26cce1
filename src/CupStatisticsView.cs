/*
 * Holds Inspector-assigned UI Text slots for showing a cup's matches, shots, misses and goals.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CupStatisticsView
{
    /// <summary>
    /// Serialized privately; getters expose each Text without allowing its reassignment.
    /// </summary>
    [SerializeField]
    private Text _matchesValue;
    public Text MatchesValue => _matchesValue;

    [SerializeField]
    private Text _shotsValue;
    public Text ShotsValue => _shotsValue;

    [SerializeField]
    private Text _missesValue;
    public Text MissesValue => _missesValue;

    [SerializeField]
    private Text _goalsValue;
    public Text GoalsValue => _goalsValue;
}
