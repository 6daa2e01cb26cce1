// Replacement of the free-kick kit's GoalKeeperLevel: the goalkeeper's level and the speed it gives.
using UnityEngine;

public class GoalKeeperLevel : MonoBehaviour
{
    public static GoalKeeperLevel share;

    [SerializeField]
    private int _maxLevel = 12;

    [SerializeField]
    private int _level;

    /// <summary>
    /// Metres a second that each level adds to the goalkeeper's speed.
    /// </summary>
    [SerializeField]
    private float _speedPerLevel = 0.4f;

    void Awake()
    {
        share = this;
    }

    public int getMaxLevel()
    {
        return _maxLevel;
    }

    public void setLevel(int level)
    {
        _level = level;
    }

    public float getSpeed()
    {
        return _level * _speedPerLevel;
    }
}
