using UnityEngine;

public class BoardRestart : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears the flag as soon as this state is entered, so a single set of "restart" triggers
        // only one transition back into this state.
        animator.SetBool("restart", false);
    }
}
