// Stands in for UnityEngine.Application, RuntimePlatform, SystemInfo, Handheld and Security: facts about the running program, a desktop player.
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>The platforms the game tells apart, with Unity's values (they go to the server).</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>The program's data folder: here, the folder it runs from.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static bool isPlaying { get { return true; } }

        /// <summary>The desktop player of the operating system this runs on.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>The running program's version.</summary>
        public static string version { get { return Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? ""; } }

        /// <summary>No browser or mail program is started from here: the URL is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        /// <summary>A desktop: no model name is known.</summary>
        public static string deviceModel { get { return "PC"; } }

        /// <summary>Nothing is rendered: Unity's name for its null graphics device.</summary>
        public static string graphicsDeviceName { get { return "Null Device"; } }

        /// <summary>Stable for this machine and user: a hash of their names, in hex.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    public static class Handheld
    {
        /// <summary>A desktop has nothing to vibrate.</summary>
        public static void Vibrate() { }
    }

    public static class Security
    {
        /// <summary>Asks the host for its socket policy (the web player's rule before a socket opens): true when one
        /// is served within the timeout (milliseconds).</summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    if (!client.ConnectAsync(ip, atPort).Wait(timeout)) return false;
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = timeout;
                    byte[] request = Encoding.ASCII.GetBytes("<policy-file-request/>\0");
                    stream.Write(request, 0, request.Length);
                    var reply = new StringBuilder();
                    var buffer = new byte[1024];
                    for (int n; (n = stream.Read(buffer, 0, buffer.Length)) > 0 && reply.ToString().IndexOf('\0') < 0;)
                        reply.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    return reply.ToString().Contains("<cross-domain-policy");
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
