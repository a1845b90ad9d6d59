using System.Collections.Generic;
using LanvoTra;

/// <summary>What a won or lost PvE battle gave: drops, experience, and the stars of the win conditions met.</summary>
public class BattleEnded_PVE
{
    public List<DropItemData> dropItemList = new List<DropItemData>();
    public long playerExp;
    public long cmdExp;
    public long wincon_starCount;
}
