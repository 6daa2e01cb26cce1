/*
 * Animator state behaviour that writes a random 0 or 1 into MoveStateAnimationType when a state
 * exits or its sub-state machine is entered. MoveState sets the same parameter to 0, 1 or 2 on
 * each shot.
 */
using UnityEngine;

public class SoccerPlayerInFieldStateMachine : StateMachineBehaviour
{
    private int _moveIdleAnimationTypeValue;
    private string _moveIdleAnimationTypeName = "MoveStateAnimationType";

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
        animator.SetInteger(_moveIdleAnimationTypeName, _moveIdleAnimationTypeValue);
        Debug.Log("UpdatingAnimation to " + _moveIdleAnimationTypeValue);
    }

    private void UpdateAnimationTypeValue()
    {
        // The integer overload excludes 2, so the value is 0 or 1.
        _moveIdleAnimationTypeValue = Random.Range(0, 2);
    }
}
