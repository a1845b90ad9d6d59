/// <summary>
/// Plain data holder with a parameterless constructor and public get/set properties for version
/// numbers, a server state, a test address, notice text with its flag, and download links.
/// </summary>
public class AppVersionInfo
{
    public AppVersionInfo( )
    {
    }

    public int AppVersion { get; set; }
    public string ClientVersion { get; set; }
    public int TextDataBundleVersion { get; set; }

    public int ServerState { get; set; }
    public string TestIP { get; set; }

    public string Comment { get; set; }

    public bool ShowMsg { get; set; }

    public string NoticeTime { get; set; }

    public string NoticeMsg { get; set; }

    public string AppUrl { get; set; }

    public string GoogleAppUrl { get; set; }

}
