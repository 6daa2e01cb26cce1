/*
 * Serialized team data plus tournament counters; CompareTo defines the group-table order.
 */
using System;
using UnityEngine;

[Serializable]
public class TeamModel : IComparable<TeamModel>
{
    #region FIELDS, PROPERTIES AND INDEXERS

    [SerializeField]
    private string _shortName;
    [SerializeField]
    private int _level;
    [SerializeField]
    private Country _country;

    public int Matches { get; set; }
    public int Points { get; set; }
    public int Won { get; set; }
    public int Lose { get; set; }
    public int Draw { get; set; }
    public int Group { get; set; }
    /// <summary>
    /// The display name is the name of the Country enum member.
    /// </summary>
    public string Name
    {
        get
        {
            return _country.ToString();
        }
    }

    public string ShortName
    {
        get
        {
            return _shortName;
        }
    }

    public int Level
    {
        get
        {
            return _level;
        }
    }
    public Country TeamCountry
    {
        get
        {
            return _country;
        }
    }

    
    #endregion

    /// <summary>
    /// Orders descending: more points first, then more wins, then reverse ordinal name order. For
    /// example, 6 points sorts before 3 points because Points.CompareTo returns 1, which is negated
    /// to -1.
    /// </summary>
    public int CompareTo(TeamModel other)
    {
        if (Points.CompareTo(other.Points) != 0)
            return -Points.CompareTo(other.Points);

        if (Won.CompareTo(other.Won) != 0)
            return -Won.CompareTo(other.Won);

        return -String.CompareOrdinal(this.Name, other.Name);
    }

    /// <summary>
    /// Equal when level and country match; the counters are ignored.
    /// </summary>
    protected bool Equals(TeamModel other)
    {
        return _level == other._level && _country == other._country;
    }

    /// <summary>
    /// unchecked lets the multiplication wrap on overflow instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return (_level * 397) ^ (int)_country;
        }
    }
}
