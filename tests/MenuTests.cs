/*
 * Clicks menu items of a form shown through Behind and checks what they pass to outside programs,
 * found through the PATH set by the Server fixture, by capturing their output, plus the dialogs
 * they raise. The server's request log shows which update manifest each channel fetches.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static updater.Tests.Harness;

namespace updater.Tests
{
    public class MenuTests : IClassFixture<Server>
    {
        readonly Server server;
        /// <summary>
        /// The system temp folder serves as store; the open-folder test expects exactly this path
        /// in the output.
        /// </summary>
        static readonly string store = Path.GetTempPath();

        public MenuTests(Server server)
        {
            this.server = server;
        }

        [Fact]
        public void CloseDisplayAsksUser32ToPowerTheMonitorOffAndFreeMemoryShowsTheToolsOutput()
        {
            frmStartUp form = Behind(store);
            // Captures descriptor 2 until the user32 call line appears.
            Assert.Contains("user32 stand-in: SendMessage(0xffff, 0x112, 0xf170, 2)", Output(2, () => Click(form, "tsCloseDisplay"), text => text.Contains("SendMessage")));
            Dialogs.Clear();
            Click(form, "tsFreeMemory");
            // Single requires exactly one dialog since the clear.
            Assert.Contains("Trimmed working set", Dialogs.Single());
            Close(form);
        }

        [Fact]
        public void OpenFolderHandsTheStoreFolderToExplorerAndExitEndsTheProgram()
        {
            frmStartUp form = Behind(store);
            Assert.Contains("explorer: " + store, Output(1, () => Click(form, "OpenFolderStrip"), text => text.Contains("explorer")));
            Click(form, "ExitStrip");
            // Exit must hide the form before it is disposed.
            Pump(() => !form.Visible);
            Close(form);
        }

        [Fact]
        public void CheckForUpdatesReadsTheChannelsManifestAndOpensANewerVersionsAddress()
        {
            frmStartUp form = Behind(store);
            Dialogs.Clear();
            Click(form, "tsCheckUpdate");
            Click(form, "tsFlash");
            Answer = DialogResult.Yes;
            // After tsCheckUpdate and tsFlash, this click checks again and the Yes answer lets the
            // newer version's address be opened.
            string opened = Output(1, () => Click(form, "CheckforUpdates"), text => text.Contains("iexplore"));
            Click(form, "tsStable");
            // The log must show program.xml fetched first and quick.xml second, and only one
            // dialog offers a newer version.
            string[] manifests = server.Requests.Where(line => line.Contains("/program/")).ToArray();
            Assert.Contains("GET http://update.patchsite.example/program/program.xml", manifests[0]);
            Assert.Contains("GET http://update.patchsite.example/program/quick.xml", manifests[1]);
            Assert.Contains("Version 1.1.0.0 is available", Dialogs.Single());
            Assert.Contains("iexplore: http://update.patchsite.example/program/updater-1.1.0.0.zip", opened);
            Close(form);
        }

        [Fact]
        public void HelpItemsHandTheirAddressesToInternetExplorerAndAboutShowsTheVersion()
        {
            frmStartUp form = Behind(store);
            // Waits until Split gives more than three parts, i.e. three newline-ended lines, one
            // per click: "a\nb\nc\n" splits into 4.
            string shown = Output(1, () => { Click(form, "tsHomePage"); Click(form, "tsDonate"); Click(form, "tsSubmitNew"); }, text => text.Split('\n').Length > 3);
            Assert.Contains("iexplore: http://www.patchsite.example\n", shown);
            Assert.Contains("iexplore: http://www.patchsite.example/donate/90.html", shown);
            Assert.Contains("iexplore: http://www.patchsite.example/submit/", shown);
            Dialogs.Clear();
            Click(form, "AboutStrip");
            // frmAbout is no message box, so it is recorded by type name and title.
            Assert.Equal(new[] { "frmAbout: About updater" }, Dialogs);
            Close(form);
        }
    }
}
