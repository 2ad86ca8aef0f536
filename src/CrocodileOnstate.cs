/*
 * Clears the hit and walkBite flags on state entry, so each fires once.
 */
using UnityEngine;

public class CrocodileOnstate : StateMachineBehaviour
{
	override public void OnStateEnter (Animator myanimator, AnimatorStateInfo attack, int layerIndex){	
		myanimator.SetBool ("hit", false);	
		myanimator.SetBool ("walkBite", false);	
	}
}
