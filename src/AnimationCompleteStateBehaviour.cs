/*
 * Forwards the animator's state enter and exit callbacks to C# events so other scripts can react
 * when the state this behaviour is attached to begins or ends; the animator, state info and layer
 * index pass through unchanged.
 */
using System;
using UnityEngine;

public class AnimationCompleteStateBehaviour : StateMachineBehaviour
{
    public event Action<Animator, AnimatorStateInfo, int> StateEntered;
    public event Action<Animator, AnimatorStateInfo, int> StateExited;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StateEntered != null)
        {
            StateEntered(animator, stateInfo, layerIndex);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StateExited != null)
        {
            StateExited(animator, stateInfo, layerIndex);
        }
    }
}
