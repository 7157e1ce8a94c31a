/*
 * Checks start-up on this 64-bit system: a form built in-process shows English resource texts with
 * the install actions disabled and reports the 64-bit refusal as its first dialog. The real
 * program, run under mono, must exit with code 0 once that refusal is dismissed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static updater.Tests.Harness;

namespace updater.Tests
{
    public class StartTests
    {
        [Fact]
        public void FormBuildsFromItsResourcesAndTheLoadRefusesThis64BitSystem()
        {
            frmStartUp form = new frmStartUp();
            Assert.Equal("&File", Get<ToolStripMenuItem>(form, "tsFile").Text);
            Assert.Equal("KB number", Get<ColumnHeader>(form, "chKBNumber").Text);
            Assert.Equal(Text("zTipFixAll"), Get<Button>(form, "btnInstall").Text);
            Assert.False(Get<Button>(form, "btnInstall").Enabled);
            Assert.False(Get<ToolStripMenuItem>(form, "tsOfflineImage").Enabled);
            ShowUntilRefused(form, () => { });
            Assert.Equal(Text("zSystemRunInX64"), Dialogs[0]);
        }

        [Fact]
        public void TheProgramEndsCleanlyAfterTheRefusal()
        {
            Process program = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updater.exe")) { UseShellExecute = false });
            // Waits up to 61 rounds of 500 ms and presses Return after each unfinished round; once
            // tries reaches 60 the assertion fails, after about 30 seconds.
            for (int tries = 0; !program.WaitForExit(500); tries++)
            {
                Assert.True(tries < 60, "the program did not end");
                Process.Start(new ProcessStartInfo("xdotool", "key Return") { UseShellExecute = false }).WaitForExit(); // OK on the refusal
            }
            Assert.Equal(0, program.ExitCode);
        }
    }
}
