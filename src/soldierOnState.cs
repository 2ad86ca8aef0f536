/*
 * Clears the animator's shoot flag whenever the attached animator state is entered.
 */
using UnityEngine;

public class soldierOnState : StateMachineBehaviour
{
     override public void OnStateEnter(Animator animator, AnimatorStateInfo combat_shoot, int layerIndex)
    {
        animator.SetBool("shoot", false);
    }
}
