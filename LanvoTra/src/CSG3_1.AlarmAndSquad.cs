using System.Collections.Generic;
using UnityEngine;

public partial class CSG3_1
{
    // Registers the message button with the alarm manager under this window's name (as the other
    // windows' handlers of that name do); it shows no text.
    private string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }

    /// <summary>The squad the window edits (a toggle of g3_1_2_1_1_2 picks it).</summary>
    public long SquadTID
    {
        get { return m_SquadTID; }
    }
}
