using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the 2D UI from its views and holds the UI roots. A UI name without a folder is a view
/// under Internal/UI/2D/; clones are kept by group (the name they were opened by), each by its own
/// name.
/// </summary>
public class CS2DAssetManager : TSingleton<CS2DAssetManager>
{
    private const string UI_PATH = "Internal/UI/2D/";

    /// <summary>The camera that renders the NGUI layer; set up with the UI root.</summary>
    public Camera UICamera2D;

    private GameObject m_UIBaseRoot;
    private GameObject m_UIMainRoot;
    private GameObject m_SecondRoot;
    private GameObject m_AssistRoot;
    private readonly Dictionary<string, List<GameObject>> m_DicClone = new Dictionary<string, List<GameObject>>();

    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    #region Roots
    /// <summary>The root of all 2D UI; the others sit under it.</summary>
    public GameObject UIBaseRoot { get { return GetRoot(ref m_UIBaseRoot, "uibaseroot", null); } }

    /// <summary>Where the windows open.</summary>
    public GameObject UIMainRoot { get { return GetRoot(ref m_UIMainRoot, "uimainroot", UIBaseRoot); } }

    public GameObject SecondRoot { get { return GetRoot(ref m_SecondRoot, "secondroot", UIBaseRoot); } }

    public GameObject AssistRoot { get { return GetRoot(ref m_AssistRoot, "assistroot", UIBaseRoot); } }

    private GameObject GetRoot(ref GameObject a_Root, string a_Name, GameObject a_Parent)
    {
        if (a_Root == null)
        {
            a_Root = new GameObject(a_Name);
            if (a_Parent != null)
            {
                a_Root.transform.SetParent(a_Parent.transform, false);
            }
            else
            {
                a_Root.AddComponent<UIRoot>();
                DontDestroyOnLoad(a_Root);
            }
        }
        return a_Root;
    }
    #endregion

    #region Objects
    /// <summary>The view's resource path for a UI name.</summary>
    public static string GetUIPath(string a_Name)
    {
        return a_Name.Contains("/") ? a_Name : UI_PATH + a_Name;
    }

    /// <summary>A new instance of the view, not yet under any root; null if there is no such view.</summary>
    public GameObject OpenGO(string a_Name)
    {
        return TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(GetUIPath(a_Name));
    }

    /// <summary>Shows or hides the object of that name under the UI roots (a hidden one too).</summary>
    public void SetActiveGO(string a_Name, bool a_IsActive)
    {
        foreach (Transform t in UIBaseRoot.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == a_Name)
            {
                t.gameObject.SetActive(a_IsActive);
                return;
            }
        }
    }

    public void DestroyGO(GameObject a_GO)
    {
        if (a_GO != null)
        {
            Destroy(a_GO);
        }
    }

    #endregion

    #region Clones
    /// <summary>A new clone of the view under the main root, named as its group.</summary>
    public GameObject OpenClone(string a_Group)
    {
        return OpenClone(a_Group, UIMainRoot.transform, null);
    }

    /// <summary>A new clone of the view under a_Parent at the local position, named as its group.</summary>
    public GameObject OpenClone(string a_Group, Transform a_Parent, Vector3 a_LocalPos)
    {
        return OpenClone(a_Group, a_Parent, (Vector3?)a_LocalPos);
    }

    private GameObject OpenClone(string a_Group, Transform a_Parent, Vector3? a_LocalPos)
    {
        GameObject go = OpenGO(a_Group);
        if (go == null)
        {
            return null;
        }
        go.name = a_Group;
        go.transform.SetParent(a_Parent, false);
        if (a_LocalPos.HasValue)
        {
            go.transform.localPosition = a_LocalPos.Value;
        }

        List<GameObject> list;
        if (!m_DicClone.TryGetValue(a_Group, out list))
        {
            m_DicClone[a_Group] = list = new List<GameObject>();
        }
        list.Add(go);
        return go;
    }

    public GameObject GetClone(string a_Group, string a_Name)
    {
        List<GameObject> list;
        if (m_DicClone.TryGetValue(a_Group, out list))
        {
            list.RemoveAll(go => go == null);
            return list.Find(go => go.name == a_Name);
        }
        return null;
    }

    public bool IsClone(string a_Group, string a_Name)
    {
        return GetClone(a_Group, a_Name) != null;
    }

    public void DestroyClone(string a_Group, string a_Name)
    {
        GameObject go = GetClone(a_Group, a_Name);
        if (go != null)
        {
            m_DicClone[a_Group].Remove(go);
            Destroy(go);
        }
    }

    public void DestroyClones(string a_Group)
    {
        List<GameObject> list;
        if (m_DicClone.TryGetValue(a_Group, out list))
        {
            m_DicClone.Remove(a_Group);
            foreach (GameObject go in list)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
        }
    }
    #endregion
}
