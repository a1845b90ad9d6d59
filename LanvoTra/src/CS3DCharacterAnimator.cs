/*
 * Empty animator state behaviour that adds nothing to StateMachineBehaviour.
 */
using UnityEngine;

public class CS3DCharacterAnimator : StateMachineBehaviour {
}
