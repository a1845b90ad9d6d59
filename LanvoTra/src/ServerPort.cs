/// <summary>
/// Default server ports; the settings file's LoginServerPort overrides LOGIN_PORT.
/// </summary>
public enum ServerPort
{
    LOGIN_PORT = 20000
}
