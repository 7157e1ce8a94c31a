/*
 * Test support for driving frmStartUp without a user. Reflection helpers reach its private fields
 * and handlers, Pump runs the message loop until a condition holds, and a per-thread timer answers
 * each modal dialog, records it in Dialogs and replies with Answer. Behind shows the form with its
 * Load handler detached and fills its list from the database; Output redirects a file descriptor
 * to capture what the form and the programs it starts print. Server starts the python HTTP server
 * as the default web proxy and waits until its port accepts connections. Dialogs and Answer are
 * shared statics, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using updater;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace updater.Tests
{
    // Drives frmStartUp as its user does: pumps its messages, answers its dialogs, and reaches its members.
    static class Harness
    {
        /// <summary>
        /// Covers private and public instance members, so Get, Set and Call reach the form's
        /// designer fields and event handlers.
        /// </summary>
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Reads the form's own resource strings, so tests compare against the texts the form shows
        /// rather than literals.
        /// </summary>
        static readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(frmStartUp));
        /// <summary>
        /// The first ancestor of the test output folder that holds a stubs folder; Server runs from
        /// there.
        /// </summary>
        public static readonly string Root = Ancestor(AppDomain.CurrentDomain.BaseDirectory);
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Reply given to message boxes only; other modal forms always get OK. Tests set it before
        /// the action that raises the box.
        /// </summary>
        public static DialogResult Answer = DialogResult.No;
        /// <summary>
        /// A WinForms timer ticks on the thread that created it, so ThreadStatic gives each thread
        /// its own.
        /// </summary>
        [ThreadStatic] static System.Windows.Forms.Timer answerer;

        static string Ancestor(string dir)
        {
            // Walks up one folder per call; TrimEnd drops a trailing slash so GetDirectoryName
            // moves up a level instead of returning the same folder. Some ancestor must hold
            // stubs.
            return Directory.Exists(Path.Combine(dir, "stubs")) ? dir : Ancestor(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        public static string Text(string name)
        {
            return resources.GetString(name);
        }

        public static T Get<T>(object owner, string name)
        {
            // GetType gives the runtime type; a name it lacks makes GetField return null and the
            // call throw.
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Members).SetValue(owner, value);
        }

        public static void Call(frmStartUp form, string handler)
        {
            // Calls a handler directly with a null sender and EventArgs.Empty, without going
            // through the control that normally raises it.
            typeof(frmStartUp).GetMethod(handler, Members).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static void Click(frmStartUp form, string item)
        {
            Get<ToolStripItem>(form, item).PerformClick();
        }

        // Pumps the form's messages until done() holds; each dialog that opens meanwhile is answered and recorded.
        public static void Pump(Func<bool> done, int seconds = 60)
        {
            // The answerer is started first, so a dialog raised by done() or by messages handled
            // below is also answered.
            Answering();
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                // The failure message lists every dialog recorded so far.
                Assert.True(DateTime.Now < end, "timed out; dialogs: " + string.Join(" | ", Dialogs));
                // DoEvents handles queued messages, including the answerer's ticks and
                // Control.Invoke calls from the form's worker threads; the sleep keeps the loop
                // from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Answers each dialog that this thread opens, and records it.
        public static void Answering()
        {
            // Created once per thread; later calls return at once.
            if (answerer == null)
            {
                answerer = new System.Windows.Forms.Timer { Interval = 100 };
                answerer.Tick += delegate
                {
                    // ToList copies the modal forms first, so closing them cannot disturb the
                    // enumeration.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // msgbox_text is a private field of Mono's MessageBox form: where present
                        // the dialog is a message box, recorded by its text and answered with
                        // Answer; any other modal form is recorded as type name and title, e.g.
                        // frmAbout: About updater, and closed with OK.
                        FieldInfo message = dialog.GetType().GetField("msgbox_text", Members);
                        Dialogs.Add(message != null ? (string)message.GetValue(dialog) : dialog.GetType().Name + ": " + dialog.Text);
                        dialog.DialogResult = message != null ? Answer : DialogResult.OK;
                    }
                };
                answerer.Start();
            }
        }

        // frmStartUp shown behind the environment check: without its Load, given what Load and frmLoading
        // give it: the store folder and the rows of the shipped database, shaped and checked as frmLoading does.
        public static frmStartUp Behind(string store)
        {
            Answering();
            frmStartUp form = new frmStartUp();
            // A delegate built for the same target and method equals the one the designer added,
            // so this removes it and the form's own Load never runs.
            form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "frmStartUp_Load");
            Get<updater.MainLib.UserPerference>(form, "UserPerference").HotFixStoreDir = store;
            Get<updater.MainLib.GlobalParams>(form, "GlobalParams").HotfixPath = store;
            // A separate temp folder keeps extracted packages apart from the program's own updater
            // folder.
            Get<updater.MainLib.GlobalParams>(form, "GlobalParams").TempPath = Path.Combine(Path.GetTempPath(), "updater-test") + Path.DirectorySeparatorChar;
            form.Show();
            ListView list = Get<ListView>(form, "listPatch");
            using (SQLiteConnection db = new SQLiteConnection(new updater.MainLib.GlobalParams().Dataconstr))
            {
                db.Open();
                SQLiteDataReader row = new SQLiteCommand("SELECT * FROM system WHERE ie IN (0, 6) AND kbnumber <> '2347290'", db).ExecuteReader();
                while (row.Read())
                {
                    string[] kinds = { "zShare", "zExclusive", "zCustom" };
                    // Subitem 1 is KB plus the number and subitem 7 the status, which InstallTests
                    // reads. Importance 1 maps to zImportance, anything else to zRecommend; custom
                    // 0, 1 and 2 index zShare, zExclusive and zCustom, so custom 1 shows the
                    // zExclusive text.
                    list.Items.Add(new ListViewItem(new[] { "", "KB" + row["kbnumber"], Text(Convert.ToInt32(row["importance"]) == 1 ? "zImportance" : "zRecommend"),
                        row["date"].ToString(), Text(kinds[Convert.ToInt32(row["custom"])]), row["size"].ToString(), row["title"].ToString(), Text("zNeedRepair") }) { Checked = true });
                }
            }
            list.ItemCheck += (ItemCheckEventHandler)Delegate.CreateDelegate(typeof(ItemCheckEventHandler), form, "listPatch_ItemCheck");
            Get<ProgressBar>(form, "pgStatus").Visible = false;
            Get<CheckBox>(form, "ckAll").Checked = true;
            Get<Button>(form, "btnInstall").Enabled = true;
            // dataCount is set to the number of rows just added.
            Set(form, "dataCount", list.Items.Count);
            return form;
        }

        // Shows the form with its own Load, whose loader refuses this 64-bit system; loaded() looks at it first.
        public static void ShowUntilRefused(frmStartUp form, Action loaded)
        {
            // Cleared so the first dialog recorded after Show is the refusal; loaded runs before
            // pumping, so it sees the form as Load left it.
            Dialogs.Clear();
            form.Show();
            loaded();
            Pump(() => Dialogs.Count > 0);
            // The form is disposed and then TakeQuit takes the quit that the refusal's exit left
            // queued.
            Close(form);
            TakeQuit();
        }

        // The program's Application.Exit leaves a quit in this thread's queue: a modal loop takes it, or else
        // it would end the next dialog of this thread.
        public static void TakeQuit()
        {
            using (Form quit = new Form())
            {
                // The modal loop receives the pending quit and returns; with none queued, the
                // answerer closes this form with OK on its next tick and records it as Form.
                quit.ShowDialog();
            }
        }

        public static void Close(Form form)
        {
            // Dispose closes the form; DoEvents then handles the messages that closing posts
            // before the next step.
            form.Dispose();
            Application.DoEvents();
        }

        /// <summary>
        /// dup and dup2 act on raw descriptors, so the redirection also reaches child processes,
        /// which inherit descriptors 1 and 2.
        /// </summary>
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int to);

        // What this process and the programs that it starts write on descriptor fd (1 or 2) while action runs,
        // until until() holds of it.
        public static string Output(int fd, Action action, Func<string, bool> until)
        {
            string file = Path.GetTempFileName();
            // A copy of the original descriptor, so finally can put it back.
            int saved = dup(fd);
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                // Under Mono on Unix the handle value is the file descriptor, so dup2 points fd at
                // the temp file.
                dup2((int)stream.SafeFileHandle.DangerousGetHandle(), fd);
                try
                {
                    action();
                    // Polls the file for at most 20 seconds; FileShare.ReadWrite on both streams
                    // lets Read open it while it is still being written.
                    Pump(() => until(Read(file)), 20);
                }
                finally
                {
                    // Restored even when action or the wait fails, so later output reaches its
                    // usual place again.
                    dup2(saved, fd);
                }
            }
            // Read once more after restoring, to catch anything written after the last poll.
            return Read(file);
        }

        static string Read(string file)
        {
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }
    }

    // The stand-in server (stubs/server.py) as the HTTP proxy, its request log, and the stand-in Windows programs on PATH.
    public sealed class Server : IDisposable
    {
        readonly Process process;
        public readonly List<string> Requests = new List<string>();

        public Server()
        {
            // Binding port 0 lets the system pick a free port, which is released here and handed
            // to the server.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Paths are relative to Root, set as the working directory below; the server gets the
            // port, the built HotfixPackage.exe and src/patch.db.
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("stubs/server.py {0} \"{1}\" src/patch.db", port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HotfixPackage.exe")));
            info.WorkingDirectory = Harness.Root;
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            process = Process.Start(info);
            // Each stderr line of the server is stored as one request; the lock guards the list
            // because the handler runs on another thread.
            process.ErrorDataReceived += (sender, e) => { lock (Requests) { if (e.Data != null) Requests.Add(e.Data); } };
            process.BeginErrorReadLine();
            // Up to 100 tries 50 ms apart, about 5 seconds, until the port accepts a connection.
            for (int tries = 0; !Listening(port); tries++)
            {
                Assert.True(tries < 100, "server did not start");
                Thread.Sleep(50);
            }
            // Web requests that use the default proxy now go through the server, whatever host
            // they name.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            // stubs/windows comes first on PATH, so programs started by bare name are looked up
            // there before anywhere else; the colon is the Unix separator.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Harness.Root, "stubs/windows") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        static bool Listening(int port)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            // xUnit disposes the class fixture after the test class, which ends the server.
            process.Kill();
        }
    }
}
