// Replacement of the free-kick kit's GoalDetermine: decides each kick (goal, saved, out) from the ball's path against the goal mouth.
using System;
using UnityEngine;

/// <summary>
/// Sits on the goal line's middle, the goal facing -z. A kick ends when the ball's centre reaches
/// the line (a goal inside the mouth, out elsewhere), or when the ball, once moving, turns back,
/// stops, or the time is up (saved if the goalkeeper touched it, out otherwise).
/// </summary>
public class GoalDetermine : MonoBehaviour
{
    public static GoalDetermine share;

    public static event Action<Area> EventFinishShoot;

    [SerializeField]
    private float _width = 7.32f;

    [SerializeField]
    private float _height = 2.44f;

    /// <summary>
    /// Seconds from the shot to its end at the latest; the computer's kick leaves after four.
    /// </summary>
    [SerializeField]
    private float _timeLimit = 10f;

    private bool _isWatching;
    private bool _ballMoved;
    private float _time;

    void Awake()
    {
        share = this;
        Shoot.EventShoot += Watch;
    }

    void OnDestroy()
    {
        Shoot.EventShoot -= Watch;
    }

    private void Watch()
    {
        _isWatching = true;
        _ballMoved = false;
        _time = 0;
    }

    void FixedUpdate()
    {
        if (!_isWatching)
        {
            return;
        }
        _time += Time.fixedDeltaTime;
        var ball = Ball.BallTransform.position - transform.position;
        var velocity = Ball.BallRigidbody.velocity;
        _ballMoved |= velocity.sqrMagnitude > 1;
        if (ball.z >= 0)
        {
            Finish(Mathf.Abs(ball.x) < _width / 2 && ball.y < _height ? Area.Goal : Area.Out);
        }
        else if (_ballMoved && (velocity.z <= 0 || velocity.sqrMagnitude < 1) || _time > _timeLimit)
        {
            Finish(GoalKeeper.Share._isTouchedTheBall == 1 ? Area.Saved : Area.Out);
        }
    }

    private void Finish(Area area)
    {
        _isWatching = false;
        if (EventFinishShoot != null)
        {
            EventFinishShoot(area);
        }
    }

    public void hitPole(Area area, Vector3 point)
    {
        Debug.Log("GoalDetermine: the ball hit the " + area + " at " + point);
    }
}
