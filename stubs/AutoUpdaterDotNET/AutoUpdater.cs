// Stand-in for the AutoUpdater.NET library (NuGet does not serve it here): the members that updater calls.
// Start reads the manifest <item><version/><url/></item>, and when its version is newer than the
// calling program's, asks the user and hands the download address to iexplore.exe, as updater does with its own
// addresses. An unreadable manifest is ignored.
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public enum RemindLaterFormat { Hours }

    public static class AutoUpdater
    {
        public static bool OpenDownloadPage;
        public static bool LetUserSelectRemindLater;
        public static int RemindLaterAt;
        public static RemindLaterFormat RemindLaterTimeSpan;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start(string appCast)
        {
            Version current = Assembly.GetCallingAssembly().GetName().Version;
            XmlDocument manifest = new XmlDocument();
            try
            {
                using (WebClient client = new WebClient())
                {
                    manifest.LoadXml(client.DownloadString(appCast));
                }
            }
            catch (Exception)
            {
                return;
            }
            XmlNode version = manifest.SelectSingleNode("item/version");
            XmlNode url = manifest.SelectSingleNode("item/url");
            if (version == null || url == null || new Version(version.InnerText) <= current)
            {
                return;
            }
            string question = string.Format("Version {0} is available; this is {1}. Download it now?", version.InnerText, current);
            if (MessageBox.Show(question, "Update available", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Process.Start("iexplore.exe", url.InnerText);
            }
        }
    }
}
