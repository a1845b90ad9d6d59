/*
 * Checks that GlobalConfig.InitConfig reads the login server and ExeVer from the file named by the
 * LANVOTRA_SETTINGS environment variable, with an IP rather than a URL.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartConfigTests : IDisposable
{
    public StartConfigTests() { EngineLoop.Reset(); }

    public void Dispose() { EngineLoop.Reset(); }

    [Fact]
    public void InitConfigReadsTheLoginServerFromTheSettingsFile()
    {
        string path = Path.GetTempFileName();
        // The file has a comment line, and spaces around one '=' but not the others, so both forms
        // have to parse.
        File.WriteAllText(path, "# test\nLoginServerIP = 127.0.0.1\nLoginServerPort=23456\nExeVer=7\n");
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", path);
        try
        {
            GlobalConfig.Instance.InitConfig();
            LoginServerInfo info = GlobalConfig.Instance.GetLoginServerInfo();

            Assert.Equal("127.0.0.1", info.m_ip);
            Assert.Equal(23456, info.m_port);
            Assert.False(info.m_useURL);
            Assert.Equal(7, GlobalConfig.Instance.ExeVer);
        }
        finally
        {
            // Clearing the variable and reading again puts GlobalConfig back on its default
            // settings before the file is deleted, so later tests are not pointed at it.
            Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", null);
            GlobalConfig.Instance.InitConfig();
            File.Delete(path);
        }
    }
}
