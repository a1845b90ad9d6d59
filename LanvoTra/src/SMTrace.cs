/// <summary>Error trace of the client.</summary>
public static class SMTrace
{
    /// <summary>An error the client cannot go on from as intended: always logged, debug build or not.</summary>
    public static void printCriticalError(string message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
