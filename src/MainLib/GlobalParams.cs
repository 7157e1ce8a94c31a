/*
 * Paths the program works with: a temp folder under the system temp directory, and the patch
 * database and tools folder beside the executable.
 */
using System;
using System.IO;

namespace updater.MainLib
{
    public class GlobalParams
    {
        public string HotfixPath;
        public int IEVer;
        public string TempPath = Path.Combine(Path.GetTempPath(), "updater") + Path.DirectorySeparatorChar;
        public string Dataconstr = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patch.db");
        public string ToolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tools") + Path.DirectorySeparatorChar;
    }
}
