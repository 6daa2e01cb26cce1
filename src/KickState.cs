/*
 * Kicking-role state for a SoccerPlayer: it keeps the player placed behind the ball and plays the
 * kick animation after a delay. InitializeState caches the Transform and Animator and subscribes
 * to static Shoot and MatchLogic events. DisableState has to remove those subscriptions before the
 * object goes away, because static events keep the state reachable.
 */
using UnityEngine;

public class KickState : ISoccerPlayerState
{
    private const string KickStateTrigger = "KickStateMachine";

    private Transform _transform;
    private GameObject _gameObject;
    private Animator _animator;
    /// <summary>
    /// Offsets from the ball: with the ball at (2, 0, 10) the player moves to (1.1, its current y,
    /// 7.6) and turns to face the ball.
    /// </summary>
    private float _xBallPositionFactor = -0.9f;
    private float _zBallPositionFactor = -2.4f;
    private float _kickAnimationDelay = 1.75f;

    public void InitializeState(GameObject gameObject)
    {
        CacheComponents(gameObject);
        SignForEvents();
    }

    public void DisableState()
    {
        UnSignForEvents();
    }

    public void UpdateAnimation()
    {
        DoKick();
    }

    public void UpdatePosition()
    {
        ResetPosition();
    }

    public void OnCollision()
    {
    }

    private void CacheComponents(GameObject gameObject)
    {
        _gameObject = gameObject;
        _transform = gameObject.transform;
        _animator = gameObject.GetComponent<Animator>();
        Debug.Log("CachingComponents...");
    }

    private void SignForEvents()
    {
        Shoot.EventDidPrepareNewTurn += ResetPosition;
        MatchLogic.OnNextTurn += SetKickerActiveState;
        MatchLogic.OnAITurn += DoKick;
    }

    private void UnSignForEvents()
    {
        Shoot.EventDidPrepareNewTurn -= ResetPosition;
        MatchLogic.OnNextTurn -= SetKickerActiveState;
        MatchLogic.OnAITurn -= DoKick;
    }

    private void ResetPosition()
    {
        var ballPosition = Ball.BallTransform.position;
        _transform.position = new Vector3(ballPosition.x + _xBallPositionFactor, _transform.position.y, ballPosition.z + _zBallPositionFactor);
        _transform.LookAt(Ball.BallTransform);
    }

    private void SetKickerActiveState(bool activeState)
    {
        _gameObject.SetActive(activeState);
    }

    private void DoKick()
    {
        if (!_gameObject.activeSelf)
        {
            return;
        }

        // Inactive players never kick. Otherwise the trigger fires 1.75 seconds later through
        // RunAfter, both on AI turns and on UpdateAnimation calls.
        RunAfter.runAfter(_gameObject, PlayAnimation, _kickAnimationDelay);
    }

    private void PlayAnimation()
    {
        _animator.SetTrigger(KickStateTrigger);
    }
}
