/*
 * Scene component that wraps a serialized TeamModel; ordering, equality and statistic resets all
 * act on that model.
 */
using System;
using UnityEngine;

public class Team : MonoBehaviour, IComparable<Team>
{
    #region FIELDS AND PROPERTIES

    public static readonly int MaxLevel = 3;

    /// <summary>
    /// The sides of a match, as MatchView.Highlight reads them: 0 is home, anything else guest.
    /// </summary>
    public const int Home = 0;
    public const int Guest = 1;

    [SerializeField]
    private TeamModel _model;


    public TeamModel Model
    {
        get
        {
            return _model;
        }
    }

    #endregion

    /// <summary>
    /// Delegates to TeamModel's ordering, so a sorted list of teams runs from most points down.
    /// </summary>
    public int CompareTo(Team other)
    {
        return Model.CompareTo(other.Model);
    }

    /// <summary>
    /// Two Teams are equal only when they hold the same TeamModel instance, since TeamModel defines
    /// no == operator.
    /// </summary>
    public override bool Equals(object o)
    {
        if (o == null)
        {
            return false;
        }

        var team = o as Team;

        if (team == null)
        {
            return false;
        }

        return this._model == team.Model;
    }

    /// <summary>
    /// Hashes through TeamModel's level-and-country hash; a missing model gives 0.
    /// </summary>
    public override int GetHashCode()
    {
        return _model != null ? _model.GetHashCode() : 0;
    }

    /// <summary>
    /// Clears the tournament statistics and group assignment; level, short name and country are
    /// untouched.
    /// </summary>
    public void ResetData()
    {
        Model.Matches = 0;
        Model.Points = 0;
        Model.Won = 0;
        Model.Lose = 0;
        Model.Draw = 0;
        Model.Group = 0;
    }
}
