using System.Reflection;
using LanvoTra;
using UnityEngine;

/// <summary>
/// Hooks a window's method to a control's click, press or release (to open and close a tooltip):
/// the method (GameObject a_GO, long a_Key) gets the control and the key given here.
/// </summary>
public class CSTooltipManager : TSingleton<CSTooltipManager>
{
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

    /// <summary>Adds the event; adding again stacks another call (OnDelEvent first to replace).</summary>
    public void OnAddEvent(long a_Key, GameObject a_GO, string a_Method, CSEnum.INPUT.EVENT_TYPE a_Type, MonoBehaviour a_Target)
    {
        if (a_GO == null || a_Target == null)
        {
            return;
        }
        MethodInfo method = a_Target.GetType().GetMethod(a_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
        {
            Debug.LogError(a_Target.GetType().Name + " has no method " + a_Method);
            return;
        }

        UIEventListener listener = UIEventListener.Get(a_GO);
        switch (a_Type)
        {
            case CSEnum.INPUT.EVENT_TYPE.CLICK:
                listener.onClick += go => method.Invoke(a_Target, new object[] { go, a_Key });
                break;
            case CSEnum.INPUT.EVENT_TYPE.PRESS:
                listener.onPress += (go, pressed) => { if (pressed) method.Invoke(a_Target, new object[] { go, a_Key }); };
                break;
            case CSEnum.INPUT.EVENT_TYPE.RELEASE:
                listener.onPress += (go, pressed) => { if (!pressed) method.Invoke(a_Target, new object[] { go, a_Key }); };
                break;
        }
    }

    /// <summary>Adds a press event to the control a_Control of the grid's a_Index-th row: the method of
    /// the window a_UIName gets the control and the row's index (its data is the grid's a_Index key).</summary>
    public void OnAddEventGrid(int a_Index, NGUIGridBuilder a_Grid, string a_UIName, string a_Control, string a_Method)
    {
        GameObject row = a_Grid == null ? null : a_Grid.GetChild(a_Index);
        GameObject control = UIHelper.GetGameObjectInChilds(row, a_Control);
        if (control != null)
        {
            OnAddEvent(a_Index, control, a_Method, CSEnum.INPUT.EVENT_TYPE.PRESS, TSingleton<UIPrefabManager>.Instance.GetUIManager(a_UIName));
        }
    }

    /// <summary>Removes every event added to the control.</summary>
    public void OnDelEvent(GameObject a_GO)
    {
        UIEventListener listener = a_GO == null ? null : a_GO.GetComponent<UIEventListener>();
        if (listener != null)
        {
            listener.onClick = null;
            listener.onPress = null;
        }
    }
}
