/*
 * Holds a tactic effect's IDs, tactic object, tween ID and result.
 */
using UnityEngine;
using LanvoTra.PlayerData;

public class TacticsEffectInfo
{
    public long AE_ID;
    public long CMD_UID;
    public CSTactObject Tactics;
    public long tweenUniqueID;
    public long Result;
}
