/*
 * State machine behaviour that runs when a sub-state machine is entered. It reads the current
 * layer-0 state and, for seven idle-like states, writes a matching IdleIndex integer into the
 * Animator. It does this only when the Animator's object carries CharacterBattleEvent.
 */
using UnityEngine;

public class CSCoreSMAnimator : StateMachineBehaviour
{
    CharacterBattleEvent tempcharacterBattleEvent;

    int IsLeft;

    /// <summary>
    /// Hashes are computed once per behaviour instance and compared with shortNameHash.
    /// </summary>
    int IDLE = Animator.StringToHash("IDLE");
    int IDLE_R = Animator.StringToHash("IDLE_R");
    int ACTION_OVER = Animator.StringToHash("ACTION_OVER");
    int ACTION_OVER_R = Animator.StringToHash("ACTION_OVER_R");
    int CHARGING = Animator.StringToHash("CHARGING");
    int CHARGING_R = Animator.StringToHash("CHARGING_R");
    int DEFENDED = Animator.StringToHash("DEFENDED");

    int GetIdleStateIndex(int a_shortNameHash)
    {
        // Checks run in turn with a default of 1. For example, IDLE_R gives 0, CHARGING and
        // CHARGING_R give 4, and DEFENDED gives 6.
        int idleAniIndex = 1;

        if (a_shortNameHash == IDLE)
        {
            idleAniIndex = 1;
        }
        if (a_shortNameHash == IDLE_R)
        {
            idleAniIndex = 0;
        }
        if (a_shortNameHash == ACTION_OVER)
        {
            idleAniIndex = 1;
        }
        if (a_shortNameHash == ACTION_OVER_R)
        {
            idleAniIndex = 0;
        }
        if (a_shortNameHash == CHARGING)
        {
            idleAniIndex = 4;
        }
        if (a_shortNameHash == CHARGING_R)
        {
            idleAniIndex = 4;
        }
        if (a_shortNameHash == DEFENDED)
        {
            idleAniIndex = 6;
        }

        return idleAniIndex;
    }

    bool SkippAni(int a_shortNameHash)
    {
        // These are the same seven hashes GetIdleStateIndex knows, so its default of 1 never
        // applies when it is called from IdleSetting.
        if( a_shortNameHash == IDLE ||
            a_shortNameHash == IDLE_R ||
            a_shortNameHash == ACTION_OVER ||
            a_shortNameHash == ACTION_OVER_R ||
            a_shortNameHash == CHARGING ||
            a_shortNameHash == CHARGING_R ||
            a_shortNameHash == DEFENDED
            )
        {
            return true;
        }
        return false;
    }

    void IdleSetting(Animator a_animator)
    {
        int nameHash = a_animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
        
         if (SkippAni(nameHash))
         {
             // Fetched on each entry, but only its presence is checked.
             tempcharacterBattleEvent = a_animator.gameObject.GetComponent<CharacterBattleEvent>();
             if (tempcharacterBattleEvent != null)
             {
                 int iIdleAniState = GetIdleStateIndex(nameHash);
                 a_animator.SetInteger("IdleIndex", iIdleAniState);
             }
         }
    }


    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        IdleSetting( animator );
    }
}
