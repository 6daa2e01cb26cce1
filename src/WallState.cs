/*
 * Wall-role state for a SoccerPlayer: it fires the wall animation trigger when created and on
 * UpdateAnimation, and the spat-in-face trigger when a flagged collision arrives. It subscribes to
 * no events and ignores position updates, so DisableState has nothing to undo.
 */
using UnityEngine;

public class WallState : ISoccerPlayerState
{
    private Animator _animator;

    private string _wallStateTrigger = "WallStateMachine";
    private string _spatInFaceTrigger = "WallStateSpatInFace";

    public void InitializeState(GameObject gameObject)
    {
        CacheComponents(gameObject);
        SignForEvents();
        RunAnimationSequence();
    }

    public void DisableState()
    {
        UnSignForEvents();
    }

    public void UpdateAnimation()
    {
        RunAnimationSequence();
    }

    public void UpdatePosition()
    {
    }

    public void OnCollision()
    {
        RunOnCollisionAnimation();
    }

    private void RunAnimationSequence()
    {
        _animator.SetTrigger(_wallStateTrigger);
    }

    private void RunOnCollisionAnimation()
    {
        _animator.SetTrigger(_spatInFaceTrigger);
    }

    private void CacheComponents(GameObject gameObject)
    {
        _animator = gameObject.GetComponent<Animator>();
    }

    private void SignForEvents()
    {
    }

    private void UnSignForEvents()
    {
    }
}
