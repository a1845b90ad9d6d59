/*
 * Picks a battle object's next state from skill table data and delays messages to
 * BActionObjectMgr. GetNextState maps a skill to a champion or monster battle row through
 * Skill_Active, then reads the state number stored for the requested step. ReserveMsg waits in a
 * coroutine, then hands the message to BActionObjectMgr.OnMsg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BActionObjectFSM : TSingleton<BActionObjectFSM>
{
    public BActionObjectFSM() { }

    protected override void Awake()
    {

    }

    public BActionObjectState GetNextState(long a_CMDID, long a_nextIndex, long a_SkillID, bool a_IsChamp)
    {
        // Fallback returned when the table value is outside 0..11, for example -1 or 12.
        BActionObjectState state = BActionObjectState.BAO_IDLE_DESTROY;
        // Both row IDs are read on every call, but only the one matching a_IsChamp is used.
        long champActiveID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_ChampBattle_ID", a_SkillID);
        long FamillyActiveID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MosBattle_ID", a_SkillID);

        if (a_IsChamp == true)
        {
            // The column name is built from the step, so a_nextIndex 3 reads CB_StateMachine_3
            // from the ChampBattle row.
            long stateIDStoArr = CSVDataParser.Instance.GetCSVIntData("ChampBattle", "CB_StateMachine_" + a_nextIndex.ToString(), champActiveID);

            if (stateIDStoArr >= 0 &&
                stateIDStoArr < 12)
            {
                state = (BActionObjectState)stateIDStoArr;
            }
        }
        else
        {
            long stateIDStoArr = CSVDataParser.Instance.GetCSVIntData("MosBattle", "MB_StateMachine_" + a_nextIndex.ToString(), FamillyActiveID);
            if (stateIDStoArr >= 0 &&
                stateIDStoArr < 12)
            {
                state = (BActionObjectState)stateIDStoArr;
            }
        }

        return state;
    }

    public void ReserveMsg(BActionParameter a_param, BAMsg a_msg, float a_DelayTime)
    {
		StartCoroutine(_FireStateMsg(a_param, a_msg, a_DelayTime));        
    }

	IEnumerator _FireStateMsg(BActionParameter a_param, BAMsg a_msg, float a_DelayTime )
	{
		// This waits in scaled time and runs on this object, so the message is never delivered if
		// the object is disabled or destroyed first.
		yield return new WaitForSeconds( a_DelayTime );
		
		TSingleton<BActionObjectMgr>.Instance.OnMsg( a_param, a_msg );
	}
}
