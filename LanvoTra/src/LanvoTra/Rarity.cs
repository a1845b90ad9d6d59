namespace LanvoTra
{
    public enum ItemRarityGlobalInfo
    {
        ItemRarityGI_Normal = 10,
        ItemRarityGI_High = 20,
        ItemRarityGI_Rare = 30,
        ItemRarityGI_Hero = 40,
        ItemRarityGI_Legend = 50
    }

    /// <summary>
    /// Rarity from which an item counts as epic (item table scale).
    /// </summary>
    public enum Strategy_ItemRarity
    {
        Epic = 40
    }

    /// <summary>
    /// Grade from which a commander counts as epic.
    /// </summary>
    public enum Strategy_CommanderGrade
    {
        Epic = 5
    }
}
