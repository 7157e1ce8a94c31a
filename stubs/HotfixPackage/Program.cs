// Stand-in for a Windows XP hotfix package, served by stubs/server.py for every link of the patch database.
// "/quiet /extract:DIR" writes DIR\update\update.exe (this program), update.inf and update_SP3QFE.inf, both
// holding the KB number and the prerequisite that limits the package to embedded XP.
// "/norestart /quiet" installs: it fails (exit 1) while an .inf beside it still holds that prerequisite, else it
// records KB<number> under HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion\HotFix and exits 0.
// The KB number is the package's file name (<number>.exe, as updater stores it), or update.inf's KB line.
// Mono's registry calls fold key names to lower case; Windows keeps an installer's case, so the key is made
// as a folder of Mono's machine store (MONO_REGISTRY_PATH, else /etc/mono/registry).
using System;
using System.IO;
using System.Linq;
using System.Reflection;

static class HotfixPackage
{
    const string Embedded = "condition=CompositeOp,OrOp,Prereq.XPInstallEmbedded.Section";

    static int Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        string[] infs = { Path.Combine(Path.GetDirectoryName(self), "update.inf"), Path.Combine(Path.GetDirectoryName(self), "update_SP3QFE.inf") };
        string kb = File.Exists(infs[0])
            ? File.ReadAllLines(infs[0]).First(line => line.StartsWith("KB=")).Substring(3)
            : Path.GetFileNameWithoutExtension(self);
        string extract = args.FirstOrDefault(arg => arg.StartsWith("/extract:"));
        if (extract != null)
        {
            string target = Path.Combine(extract.Substring(9).Trim('"').Replace('\\', '/'), "update");
            Directory.CreateDirectory(target);
            File.Copy(self, Path.Combine(target, "update.exe"), true);
            foreach (string inf in new[] { "update.inf", "update_SP3QFE.inf" })
            {
                File.WriteAllText(Path.Combine(target, inf), "[Version]\r\nKB=" + kb + "\r\n[Prerequisites]\r\n" + Embedded + "\r\n");
            }
            Console.WriteLine("Extracted KB{0} to {1}", kb, target);
            return 0;
        }
        if (infs.Any(inf => File.Exists(inf) && File.ReadAllText(inf).Contains(Embedded)))
        {
            Console.Error.WriteLine("KB{0} is for embedded XP only", kb);
            return 1;
        }
        string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry";
        Directory.CreateDirectory(Path.Combine(store, "LocalMachine/software/microsoft/windows nt/currentversion/hotfix/KB" + kb));
        Console.WriteLine("Installed KB{0}", kb);
        return 0;
    }
}
