// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// The client's settings file (key=value lines, # comments, as GlobalConfig reads it): where the
    /// login server listens, and the game server address the login server hands the client.
    /// </summary>
    public class ServerSettings
    {
        public int LoginServerPort;
        public string GameServerIP;
        public int GameServerPort;
        // Every key of the file, for the stand-in's own settings (a new character's start...).
        public Dictionary<string, string> Values = new Dictionary<string, string>();

        /// <summary>A setting of the stand-in's, or the default when the file has none.</summary>
        public string Get(string key, string fallback = "")
        {
            string value;
            return Values.TryGetValue(key, out value) && value.Length > 0 ? value : fallback;
        }

        public static ServerSettings Load(string path)
        {
            return Parse(File.ReadAllLines(path));
        }

        public static ServerSettings Parse(IEnumerable<string> lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                int equal = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || equal < 0)
                    continue;
                values[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
            }

            ServerSettings settings = new ServerSettings();
            settings.Values = values;
            settings.LoginServerPort = int.Parse(Get(values, "LoginServerPort"));
            settings.GameServerIP = Get(values, "GameServerIP");
            settings.GameServerPort = int.Parse(Get(values, "GameServerPort"));
            return settings;
        }

        private static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            if (!values.TryGetValue(key, out value) || value.Length == 0)
                throw new InvalidDataException("settings: no " + key);
            return value;
        }
    }
}
