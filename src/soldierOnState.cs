using UnityEngine;

public class soldierOnState : StateMachineBehaviour
{
    public soldierOnState()
    {
    }

     override public void OnStateEnter(Animator animator, AnimatorStateInfo combat_shoot, int layerIndex)
    {
        // Reset on entry so the shoot transition fires only once.
        animator.SetBool("shoot", false);
    }
}
