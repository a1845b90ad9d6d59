// Stand-in for the game's login and game server
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// The client's shipped text tables (Resources/External/Etc/TxtData beside the program): tab
    /// separated, header first, as the client reads them. The server computes its answers from them.
    /// </summary>
    public static class ServerTables
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources", "External", "Etc", "TxtData");

        private static readonly ConcurrentDictionary<string, List<Dictionary<string, string>>> s_tables = new ConcurrentDictionary<string, List<Dictionary<string, string>>>();

        /// <summary>The table's rows, each by column name; none when the table doesn't ship.</summary>
        public static List<Dictionary<string, string>> Rows(string table)
        {
            return s_tables.GetOrAdd(table, name =>
            {
                List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
                string path = Path.Combine(Folder, name + ".txt");
                if (!File.Exists(path))
                    return rows;
                string[] lines = File.ReadAllLines(path);
                if (lines.Length == 0)
                    return rows;
                string[] columns = lines[0].Split('\t');
                for (int i = 1; i < lines.Length; ++i)
                {
                    if (lines[i].Trim().Length == 0)
                        continue;
                    string[] cells = lines[i].Split('\t');
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int c = 0; c < columns.Length; ++c)
                        row[columns[c].Trim()] = c < cells.Length ? cells[c].Trim() : "";
                    rows.Add(row);
                }
                return rows;
            });
        }

        /// <summary>The row whose first column holds the key, or null.</summary>
        public static Dictionary<string, string> Row(string table, long key)
        {
            foreach (Dictionary<string, string> row in Rows(table))
            {
                foreach (string first in row.Values)
                {
                    if (first == key.ToString())
                        return row;
                    break;
                }
            }
            return null;
        }

        public static long Long(Dictionary<string, string> row, string column)
        {
            string value;
            long result;
            return row != null && row.TryGetValue(column, out value) && long.TryParse(value, out result) ? result : 0;
        }
    }
}
