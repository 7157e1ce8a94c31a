/*
 * Runs the install button end to end against the server fixture. Install shows the form through
 * Behind, lets a test adjust rows or menu items, answers every message box with OK and pumps until
 * the button reads the restart tip. Results are checked through each row's status column, the
 * hotfix folders under Mono's machine registry store, the store folder and the extracted .inf
 * files; tests that install delete those folders afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static updater.Tests.Harness;

namespace updater.Tests
{
    public class InstallTests : IClassFixture<Server>
    {
        /// <summary>
        /// The folder for each installed KB appears here, the default store the package uses when
        /// MONO_REGISTRY_PATH is unset.
        /// </summary>
        static readonly string hotfixKey = "/etc/mono/registry/LocalMachine/software/microsoft/windows nt/currentversion/hotfix/";
        /// <summary>
        /// A fresh random store for this test process, so no earlier download is found in it.
        /// </summary>
        static readonly string store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

        static string Status(frmStartUp form, string kb)
        {
            // Single throws unless exactly one row carries that KB text.
            return Get<ListView>(form, "listPatch").Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == kb).SubItems[7].Text;
        }

        static frmStartUp Install(Action<frmStartUp> before)
        {
            frmStartUp form = Behind(store);
            before(form);
            Answer = DialogResult.OK;
            Call(form, "btnInstall_Click");
            // The button's text switching to the restart tip marks the end of the install.
            Pump(() => Get<Button>(form, "btnInstall").Text == Text("zTipRestartProgram"));
            return form;
        }

        [Fact]
        public void InstallPatchInstallsTheCheckedSharedAndExclusivePatchesLeavesTheUncheckedOneAndShutsDown()
        {
            frmStartUp form = null;
            // Captures descriptor 2 until the shutdown call's line appears.
            string shutdown = Output(2, () => form = Install(f =>
            {
                Get<ListView>(f, "listPatch").Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == "KB2964358").Checked = false;
                Get<ToolStripMenuItem>(f, "tsShutdown").Checked = true;
            }), text => text.Contains("ExitWindowsEx"));
            // The shutdown ends the program through Application.Exit, so the quit it leaves is
            // taken before any later dialog.
            TakeQuit();
            try
            {
                Assert.Contains("ExitWindowsEx(1, 0): accepted", shutdown);
                // KB2964358 was unchecked, so it keeps zNeedRepair and is never downloaded into
                // the store, while both checked rows read zInstallSuccess.
                Assert.Equal(new[] { Text("zInstallSuccess"), Text("zInstallSuccess"), Text("zNeedRepair") },
                    new[] { Status(form, "KB2926765"), Status(form, "KB2929961"), Status(form, "KB2964358") });
                Assert.True(Directory.Exists(hotfixKey + "KB2926765") && Directory.Exists(hotfixKey + "KB2929961"));
                Assert.False(File.Exists(store + "2964358.exe"));
                string update = Get<updater.MainLib.GlobalParams>(form, "GlobalParams").TempPath + "update/";
                // Neither extracted .inf may still hold the embedded-only prerequisite that makes
                // the package fail.
                Assert.DoesNotContain("Prereq.XPInstallEmbedded", File.ReadAllText(update + "update_SP3QFE.inf") + File.ReadAllText(update + "update.inf"));
            }
            finally
            {
                Close(form);
                // Removed so later runs start without these hotfix folders.
                Directory.Delete(hotfixKey + "KB2926765");
                Directory.Delete(hotfixKey + "KB2929961");
            }
        }

        [Fact]
        public void ARowWhoseDownloadFailsShowsDownloadFailure()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9"); // nothing answers there
            // Only KB2964358 is checked, so only its download is tried, through the dead proxy.
            frmStartUp form = Install(f => { foreach (ListViewItem item in Get<ListView>(f, "listPatch").Items) { item.Checked = item.SubItems[1].Text == "KB2964358"; } });
            WebRequest.DefaultWebProxy = proxy;
            Assert.Equal(Text("zDownloadFailure"), Status(form, "KB2964358"));
            Close(form);
        }

        [Fact]
        public void SelectAllChecksAndUnchecksEveryRow()
        {
            frmStartUp form = Behind(store);
            ListView list = Get<ListView>(form, "listPatch");
            // Setting ckAll runs its handler, which checks or unchecks every row.
            Get<CheckBox>(form, "ckAll").Checked = false;
            Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.False(item.Checked));
            Get<CheckBox>(form, "ckAll").Checked = true;
            Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.True(item.Checked));
            Close(form);
        }

        [Fact]
        public void AConfirmedCancelStopsTheInstallAndOffersARestart()
        {
            frmStartUp form = Behind(store);
            Answer = DialogResult.OK;
            // The first click starts the install with OK; the second, while the install runs,
            // raises the cancel question, answered Yes.
            Call(form, "btnInstall_Click");
            Answer = DialogResult.Yes;
            Call(form, "btnInstall_Click");
            // The install's worker thread, read by reflection, must end before the button text is
            // checked.
            Pump(() => !Get<System.Threading.Thread>(form, "InstallPatchThread").IsAlive);
            Assert.Equal(Text("zTipRestartProgram"), Get<Button>(form, "btnInstall").Text);
            Assert.Contains(Text("zTipCancelTip"), Dialogs);
            Close(form);
            // A package may have installed before the cancel took effect, so its folder is removed
            // only if present.
            foreach (string kb in new[] { "KB2926765", "KB2929961" }) { if (Directory.Exists(hotfixKey + kb)) { Directory.Delete(hotfixKey + kb); } }
        }
    }
}
