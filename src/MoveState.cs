/*
 * Moving-role state for a SoccerPlayer: it faces the ball, starts the move animation and picks one
 * of three run variants on each shot. InitializeState caches components, subscribes to
 * Shoot.EventShoot, turns toward the ball and fires the move trigger. DisableState removes the
 * static subscription.
 */
using System;
using UnityEngine;

public class MoveState : ISoccerPlayerState
{
    private const string MoveStateTrigger = "MoveStateMachine";
    private const string MoveStateResetTrigger = "MoveStateReset";
    private const string MoveAnimationTypeName = "MoveStateAnimationType";

    /// <summary>
    /// Values written to the MoveStateAnimationType animator parameter, which
    /// SoccerPlayerInFieldStateMachine also writes, with 0 or 1.
    /// </summary>
    private static readonly int[] MoveAnimationTypes = { 0, 1, 2 };
    private Transform _transform;
    private GameObject _gameObject;
    private Animator _animator;
    private float _moveAnimationDelay;

    public void InitializeState(GameObject gameObject)
    {
        CacheComponents(gameObject);
        SignForEvents();
        ResetPosition();
        UpdateAnimation();
    }

    public void DisableState()
    {
        UnSignForEvents();
    }

    public void UpdateAnimation()
    {
        PlayAnimation();
    }

    public void UpdatePosition()
    {
        ResetPosition();
        ResetAnimation();
    }

    public void OnCollision()
    {
    }

    private void SignForEvents()
    {
        Shoot.EventShoot += RunToward;
    }

    private void UnSignForEvents()
    {
        Shoot.EventShoot -= RunToward;
    }

    private void CacheComponents(GameObject gameObject)
    {
        _gameObject = gameObject;
        _transform = gameObject.transform;
        _animator = gameObject.GetComponent<Animator>();
        Debug.Log("CachingComponents...");
    }

    private void ResetPosition()
    {
        _transform.LookAt(Ball.BallTransform);
    }

    private void ResetAnimation()
    {
        _animator.SetTrigger(MoveStateResetTrigger);
    }

    private void SetKickerActiveState(bool activeState)
    {
    }

    private void DoAction(Action action)
    {
        if (!_gameObject.activeSelf)
        {
            return;
        }
        RunAfter.runAfter(_gameObject, action, _moveAnimationDelay);
    }

    private void RunBackward()
    {
    }

    private void RunToward()
    {
        // The integer Random.Range excludes its maximum, so the index is 0, 1 or 2 and every entry
        // can be chosen.
        _animator.SetInteger(MoveAnimationTypeName, MoveAnimationTypes[UnityEngine.Random.Range(0, MoveAnimationTypes.Length)]);
    }

    private void PlayAnimation()
    {
        _animator.SetTrigger(MoveStateTrigger);
    }
}
