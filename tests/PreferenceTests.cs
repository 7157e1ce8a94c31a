/*
 * Drives the startup form through its preference, tray, store-folder and language menu items, and
 * checks that each choice shows in the menu state, is saved in UserPerference and comes back on a
 * fresh form. All tests in the class share one Server fixture, and most use the temp directory as
 * the store. Most tests undo the toggles or culture they changed before the form is closed.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using updater.MainLib;
using Xunit;
using static updater.Tests.Harness;

namespace updater.Tests
{
    public class PreferenceTests : IClassFixture<Server>
    {
        /// <summary>
        /// Store folder for three of the four tests; the folder test uses this path without its
        /// trailing separator.
        /// </summary>
        static readonly string store = Path.GetTempPath();

        [Fact]
        public void EachPreferenceItemTogglesPersistsAndComesBackAtTheNextLoad()
        {
            frmStartUp form = Behind(store);
            // tsMinToTray appears twice, so it is switched on and then off again, which is why the
            // saved MinToTray is expected to be No while the other five choices stay on.
            foreach (string item in new[] { "tsShutdown", "tsOpenDisplay", "tsMinToTray", "tsCloseToTray", "TopMostStrip", "tsFlash", "tsMinToTray" })
            {
                Click(form, item);
            }
            Assert.True(form.TopMost);
            Close(form);
            UserPerference saved = new UserPerference();
            Assert.Equal(new object[] { UserPerference.InstallAfterMethod.Shutdown, UserPerference.DisplayStatus.Open, UserPerference.TrayPerference.MinToTray.No, UserPerference.TrayPerference.CloseToTray.Yes, UserPerference.isTopMost.Yes, UserPerference.UpdateChannel.Flash },
                new object[] { saved.InstallAfter, saved.Display, saved.MinToTray, saved.CloseToTray, saved.TopMost, saved.UpdateChannelSwitch });
            // A new form reads the saved preferences back, so tsNothing and tsStable must be
            // unchecked because tsShutdown and tsFlash were chosen in their groups.
            form = new frmStartUp();
            ShowUntilRefused(form, () =>
            {
                Assert.Equal(new[] { false, true, true, false, true, true, true, false },
                    new[] { "tsNothing", "tsShutdown", "tsOpenDisplay", "tsMinToTray", "tsCloseToTray", "TopMostStrip", "tsFlash", "tsStable" }.Select(item => Get<ToolStripMenuItem>(form, item).Checked));
                Assert.True(form.TopMost);
            });
            // Sets the changed preferences to Nothing, Close, No, No and Stable; MinToTray needs
            // no reset because its second click already left it at No.
            saved.InstallAfter = UserPerference.InstallAfterMethod.Nothing;
            saved.Display = UserPerference.DisplayStatus.Close;
            saved.CloseToTray = UserPerference.TrayPerference.CloseToTray.No;
            saved.TopMost = UserPerference.isTopMost.No;
            saved.UpdateChannelSwitch = UserPerference.UpdateChannel.Stable;
        }

        [Fact]
        public void TheTrayTakesTheClosedWindowAndItsDoubleClickShowsIt()
        {
            frmStartUp form = Behind(store);
            Click(form, "tsMinToTray");
            Click(form, "tsCloseToTray");
            // With close-to-tray on, Close only hides the form and does not dispose it, so the
            // tray icon can bring it back.
            form.Close();
            Assert.False(form.Visible || form.IsDisposed);
            // Calls the private tray double-click handler by reflection, with a null sender and a
            // two-click left-button event, in place of a real click on the tray icon.
            typeof(frmStartUp).GetMethod("notifyIcon1_MouseDoubleClick_1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            // Clicking both toggles again switches them off, so the final Close really ends the
            // form.
            Click(form, "tsMinToTray");
            Click(form, "tsCloseToTray");
            Close(form);
        }

        [Fact]
        public void TheChosenStoreFolderEndsInASeparatorShowsPersistsAndIsTheOneUsed()
        {
            // On a temp path such as /tmp/ this gives /tmp, so the expected value /tmp/ shows that
            // a separator is added to the chosen folder.
            string folder = Path.GetTempPath().TrimEnd('/');
            frmStartUp form = Behind(folder);
            Get<ToolStripMenuItem>(form, "tsCurrentDir").Text = folder;
            Dialogs.Clear();
            Click(form, "tsChangeDir");
            Assert.Equal(new[] { "DialogForm: Browse For Folder" }, Dialogs);
            string chosen = folder + Path.DirectorySeparatorChar;
            Assert.Equal(chosen, Get<ToolStripMenuItem>(form, "tsCurrentDir").Text);
            Assert.Equal(chosen, new UserPerference().HotFixStoreDir);
            Assert.Equal(chosen, Get<GlobalParams>(form, "GlobalParams").HotfixPath);
            // Opening the folder must start explorer with the stored path, trailing separator
            // included.
            Assert.Contains("explorer: " + chosen + "\n", Output(1, () => Click(form, "OpenFolderStrip"), text => text.Contains("explorer")));
            Close(form);
        }

        [Fact]
        public void EachLanguageItemTurnsTheMenusAndColumnsIntoItsLanguage()
        {
            frmStartUp form = Behind(store);
            foreach (string[] language in new[] {
                new[] { "tsLangZhChs", "文件(&F)", "检查状态", "检查更新", "KB 编号" },
                new[] { "tsLangZhCht", "檔案(&F)", "檢查狀態", "檢查更新", "KB 編號" },
                new[] { "tsLangEnUS", "&File", "Check status", "Check for updates", "KB number" } })
            {
                Click(form, language[0]);
                Assert.Equal(language.Skip(1), new[] { Get<ToolStripItem>(form, "tsFile").Text, Get<ToolStripItem>(form, "tsCheckStatus").Text,
                    Get<ToolStripItem>(form, "CheckforUpdates").Text, Get<ColumnHeader>(form, "chKBNumber").Text });
                // Only the clicked language item may be checked, so the three items act as one
                // exclusive choice.
                Assert.Equal(new[] { language[0] }, new[] { "tsLangZhChs", "tsLangZhCht", "tsLangEnUS" }.Where(item => Get<ToolStripMenuItem>(form, item).Checked));
            }
            // Sets this thread's UI culture back to invariant, so that forms built later on it do
            // not pick up a language from these clicks.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            Close(form);
        }
    }
}
