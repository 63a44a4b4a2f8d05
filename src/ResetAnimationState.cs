using UnityEngine;

/// <summary>
/// Writes an animator integer when an animation state is entered or exited. The controller's
/// integer parameters go back to their rest values this way without script timing.
/// </summary>
public class ResetAnimationState : StateMachineBehaviour {
	
    //Define the state what we want reset after exit this animation state
    public int stateIndexOnExit;
    //Define the state what we want when entering animation state
    public int stateIndexOnEnter;
    //Don't cause error when don't set optional things
    public bool dontSetIndexOnEnter, dontSetIndexOnExit;
    //Determine the state to set
    public string stateName;

    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if(!dontSetIndexOnEnter)
    	    animator.SetInteger(stateName, stateIndexOnEnter);
    }

    override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if(!dontSetIndexOnExit)
    	    animator.SetInteger(stateName, stateIndexOnExit);
    }
}
