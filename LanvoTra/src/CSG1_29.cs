/// <summary>
/// Guild search window; after a search it shows the guild found instead of the list.
/// </summary>
public class CSG1_29 : UIManager2
{
    public bool IsAfterSearch { get; set; }
}
