/// <summary>
/// What the string a UI update function returns names.
/// </summary>
public enum ScriptNameType
{
    None = 0,
    StringName = 1,
    ImageName = 2,
    TextureName = 3
}
