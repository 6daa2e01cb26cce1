/*
 * Animator state behaviour that writes a random wall idle variant into WallIdleAnimationType
 * whenever one of its states exits or its sub-state machine is entered.
 */
using UnityEngine;

public class SoccerPlayerInWallIdleMachine : StateMachineBehaviour
{
    private int _wallIdleAnimationTypeValue;
    private string _wallIdleAnimationTypeName = "WallIdleAnimationType";

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        UpdateAnimation(animator);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        UpdateAnimation(animator);
    }

    private void UpdateAnimation(Animator animator)
    {
        UpdateAnimationTypeValue();
        animator.SetInteger(_wallIdleAnimationTypeName, _wallIdleAnimationTypeValue);
    }

    private void UpdateAnimationTypeValue()
    {
        // Integer overload: the result is 0, 1 or 2, never 3.
        _wallIdleAnimationTypeValue = Random.Range(0, 3);
    }
}
