using UnityEngine;

/// <summary>
/// Jewel reinforce window; with its auto toggle on, each result asks for the next attempt.
/// </summary>
public class CSG4_15 : UIManager2
{
    public bool IsAutoReinforce()
    {
        Transform auto = GetUIGameObject("g4_15_0_1_AutoToggle");
        return auto != null && auto.GetComponent<UIToggle>().value;
    }

    /// <summary>Asks again with the reinforce button, as the player would.</summary>
    public void RequestReinforce()
    {
        Transform button = GetUIGameObject("g4_15_0_2_ReinforceBtn");
        if (button != null)
        {
            EventDelegate.Execute(button.GetComponent<UIButton>().onClick);
        }
    }
}
