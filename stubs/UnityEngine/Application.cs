// Stands in for UnityEngine.Application: facts about the running program.
using System;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The program's data folder: here, the folder it runs from.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
    }
}
