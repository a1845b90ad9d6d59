/*
 * Keeps one persistent manager that holds 3D character objects in a pool keyed by name and plays
 * animations on them. Load3dCharacter returns a pooled object or instantiates one through
 * ResourceMgr, but it does not pool it. Add3dCharacter must be called before Get3dCharacter,
 * PlayAnimation and Delete3dCharacter can find it. Requested animation names pass through an alias
 * table first, so many clip names collapse onto a few exported clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class CS3DCharacterMgr : TSingleton<CS3DCharacterMgr>
{
    Dictionary<string, string> m_AniNameMap = new Dictionary<string,string>();
    Dictionary<string, GameObject> m_CharacterPool = new Dictionary<string, GameObject>();

    protected override void Awake()
    {
        // The count includes this instance, so any earlier survivor makes this copy destroy itself
        // and skip Init.
        if (FindObjectsOfType<CS3DCharacterMgr>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        Init();
        DontDestroyOnLoad(gameObject);
    }

    private void Init()
    {
        // Keys are the names callers ask for and values are the clips that exist. For example,
        // every attack variant plays MeleeAtkInst_01 and Dead_01 plays Damage_01.
        m_AniNameMap.Clear();

        m_AniNameMap["Stand_01"] = "Stand_01";
        m_AniNameMap["Move_01"] = "Move_01";
        m_AniNameMap["Damage_01"] = "Damage_01";
        m_AniNameMap["Avoid_01"] = "Avoid_01";
        m_AniNameMap["Guard_01"] = "Stand_01";
        m_AniNameMap["MeleeAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["MeleeAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["MeleeAtkAct_01"] = "MeleeAtkInst_01";
        m_AniNameMap["RangeAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["RangeAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["RangeAtkAct_01"] = "MeleeAtkInst_01";
        m_AniNameMap["TacticAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["TacticAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["TacticAtkAct_01"] = "MeleeAtkInst_01";
        m_AniNameMap["SplashAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["Dead_01"] = "Damage_01";
    }

    public string GetExportedAniName(string a_aniName)
    {
        if ( m_AniNameMap.ContainsKey(a_aniName) == true)
        {
            return m_AniNameMap[a_aniName];
        }

        // Unknown names fall back to the stand clip, so a name like Skill_99 plays Stand_01.
        return "Stand_01";
    }

    public GameObject Load3dCharacter( string a_Path, string a_name )
    {
        GameObject load3DObj = Get3dCharacter(a_name);

        if (load3DObj != null)
        {
            return load3DObj;
        }

        // A freshly instantiated object is renamed but left out of m_CharacterPool.
        load3DObj = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(a_Path);
        if(load3DObj != null)
            load3DObj.name = a_name;
        else
            Debug.LogError("Load3dCharacter Error path: " + a_Path + " name: " + a_name );

        return load3DObj;
    }

    public void Add3dCharacter( string a_name, GameObject a_Character )
    {
        if (m_CharacterPool != null)
        {
            // Duplicate names are rejected and the first object stays pooled. The rejected object
            // is not destroyed here.
            if (m_CharacterPool.ContainsKey(a_name) == true)
            {
                Debug.LogError("Already have 3dCharacter " + a_name);
                return;
            }

            m_CharacterPool[a_name] = a_Character;
        }
    }
                
    public void ClearAll3dCharacter()
    {
        foreach (KeyValuePair<string, GameObject> it in m_CharacterPool)
        {
            GameObject gameObj = it.Value;
            // Entries whose object was already destroyed compare equal to null in Unity, so they
            // are skipped.
            if (gameObj != null)
            {
                Destroy(gameObj);
            }
        }
        m_CharacterPool.Clear();
    }

    public GameObject Get3dCharacter( string a_name )
    {
        if (m_CharacterPool.ContainsKey(a_name) == true)
        {
            return m_CharacterPool[a_name];
        }
        return null;
    }

    public void Delete3dCharacter( string a_name )
    {
        if (m_CharacterPool.ContainsKey(a_name) == true)
        {
            GameObject gameObj = m_CharacterPool[a_name];
            Destroy(gameObj);
            m_CharacterPool.Remove(a_name);
        }
    }

    /// <summary>
    /// Only the root Animator and the Animators on direct children are played, each with the same
    /// speed and mapped clip. Children are reached only when the root has an Animator. The method
    /// returns false on every path.
    /// </summary>
    public bool PlayAnimation(string a_name, string a_aniname, float a_delay, float a_playtime, float a_Speed = 1f)
    {
        string newAni = GetExportedAniName(a_aniname);
        GameObject obj = Get3dCharacter(a_name);
        if (obj != null)
        {
            Animator aniComponent = null;
            aniComponent = obj.GetComponent<Animator>();
            if (aniComponent != null)
            {
                aniComponent.speed = a_Speed;

                aniComponent.Play(newAni);

                int childCount = obj.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    Transform child = obj.transform.GetChild(i);
                    if (child != null)
                    {
                        aniComponent = child.gameObject.GetComponent<Animator>();
                        if (aniComponent != null)
                        {
                            aniComponent.speed = a_Speed;
                            aniComponent.Play(newAni);
                        }
                    }
                    else
                        break;
                }
            }
        }
        return false;
    }
}
