using System.IO;
using System.Text;

namespace updater.MainLib
{
    public static class PatchModify
    {
        // An exclusive package is meant for embedded XP only: its update.inf beside update.exe
        // loses that prerequisite, so that update.exe installs on XP itself.
        public static void XP(string updateExe)
        {
            string inf = Path.Combine(Path.GetDirectoryName(updateExe.Replace('\\', Path.DirectorySeparatorChar)), "update.inf");
            if (!File.Exists(inf)) { return; }
            string text = File.ReadAllText(inf, Encoding.Default);
            File.WriteAllText(inf, text.Replace("condition=CompositeOp,OrOp,Prereq.XPInstallEmbedded.Section", ""), Encoding.Default);
        }
    }
}
