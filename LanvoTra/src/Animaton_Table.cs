/// <summary>
/// One row of the table that CSAnimationTableData reads.
/// </summary>
public struct Animaton_Table
{
    public int Index;
    public int CharacterIndex;
    public string Path;
    public string FileName;
    public int EffectIndex;
    public float EffectDelayIndex;
    public int SoundIndex;
    public float SoundDelayTime;

    /// <summary>
    /// Resets every field to its zero value, with both strings set to empty instead of null, so a
    /// reused row keeps nothing from the row it held before.
    /// </summary>
    public void Init()
    {
        Index = 0;
        CharacterIndex = 0;
        Path = string.Empty;
        FileName = string.Empty;
        EffectIndex = 0;
        EffectDelayIndex = 0f;
        SoundIndex = 0;
        SoundDelayTime = 0f;
    }
}
