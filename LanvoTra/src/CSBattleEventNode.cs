/*
 * Component that links a battle node to a previous and a next target object and an animation
 * setting, and clears those links when disabled.
 */
using UnityEngine;

public class CSBattleEventNode : MonoBehaviour
{
    public GameObject preTargetGameObject;
    public GameObject targetGameObject;

    public BattleNodeAni battleNodeAni;

    public string ObjectName;

    AnimatorControllerParameter CurrentParem = new AnimatorControllerParameter();

    public void ResetEventNode()
    {
        targetGameObject = null;
    }

    public void OnDisable()
    {
        // Both links are cleared only while a target is set; with no target, preTargetGameObject
        // is kept.
        if (targetGameObject != null)
        {
            targetGameObject = null;
            preTargetGameObject = null;
        }
    }
    public void SetNextNodeObject(GameObject a_NextGameObject)
    {
        targetGameObject = a_NextGameObject;
    }

    public void SetBattleNodeAni(BattleNodeAni a_battleNodeAni)
    {
        battleNodeAni = a_battleNodeAni;
    }

    void Awake()
    {
        ObjectName = gameObject.name;
    }

    /// <summary>
    /// Scans the Animator's parameters by name and returns the type of the first match. A missing
    /// Animator and an unknown name both yield Bool, so the result cannot tell them apart.
    /// </summary>
    AnimatorControllerParameterType GetAnimatorParam(Animator a_Animator, string a_AnimationName)
    {
        Animator animator = a_Animator;
        if ( animator )
        {
            AnimatorControllerParameter[] parameters = animator.parameters;

            foreach( AnimatorControllerParameter param in parameters )
            {
                if( param.name == a_AnimationName )
                {
                    return param.type;
                }
            }
        }
        return AnimatorControllerParameterType.Bool;
    }// GetAnimatorParam end

    public void OnTriggerEnter(Collider a_Collider)
    {
       
    }

    public void OnTriggerExit(Collider a_Collider)
    {
        
    }
}
