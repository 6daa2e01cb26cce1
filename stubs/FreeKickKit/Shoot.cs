// Replacement of the free-kick kit's Shoot: raises the shot when a strike starts and prepares each turn.
using System;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public static Shoot share;

    public static event Action EventShoot;
    public static event Action EventDidPrepareNewTurn;

    void Awake()
    {
        share = this;
        StrikeController.StrikeStartedEvent += OnStrikeStarted;
    }

    void OnDestroy()
    {
        StrikeController.StrikeStartedEvent -= OnStrikeStarted;
    }

    private void OnStrikeStarted()
    {
        if (EventShoot != null)
        {
            EventShoot();
        }
    }

    /// <summary>
    /// Puts the ball back on its spot, still, and tells the players of the new turn.
    /// </summary>
    public void prepareNewTurn()
    {
        Ball.BallTransform.GetComponent<Ball>().Reset();
        if (EventDidPrepareNewTurn != null)
        {
            EventDidPrepareNewTurn();
        }
    }
}
