/*
 * Runs the main window of a hotfix installer. On load, a worker thread runs system checks on the
 * UI thread, then reads a SQLite patch table and lists every row whose KB number is not among the
 * registry's installed HotFix subkeys. Clicking install starts a background thread that works
 * through each checked row: it downloads the package into the hotfix folder if it is missing, may
 * extract and adjust it, runs it silently and writes the result into that row's status column. The
 * install button's caption holds the workflow state, and menu handlers keep UserPerference and the
 * check marks in step.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Net;
using System.Runtime.InteropServices;
using updater.MainLib;

namespace updater
{
    public partial class frmStartUp : Form
    {
        private delegate void CrossThreadOperationControl();

        /// <summary>
        /// Resource manager for this form; all localized status and message strings are fetched
        /// through it by key at the moment they are shown.
        /// </summary>
        private readonly System.ComponentModel.ComponentResourceManager _resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartUp));
        private readonly string winPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\";
        
        /// <summary>
        /// CommonLibrary, UserPerference and GlobalParams are per-form instances; GlobalParams
        /// carries paths and IEVer between frmLoading, InstallPatch and the menu handlers.
        /// </summary>
        private MainLib.CommonLibrary CommonLibrary = new MainLib.CommonLibrary();
        private MainLib.UserPerference UserPerference = new MainLib.UserPerference();
        private MainLib.GlobalParams GlobalParams = new MainLib.GlobalParams();
        /// <summary>
        /// This one connection is shared: frmLoading opens and finally closes it, and InstallPatch
        /// reopens it whenever it finds it closed.
        /// </summary>
        private SQLiteConnection DataSQLConn = new SQLiteConnection();
        private SQLiteCommand datasqlcmd = new SQLiteCommand();
        /// <summary>
        /// Set by OnDownloadCompleted and read by InstallPatch after each download to decide
        /// whether the download failed.
        /// </summary>
        private Exception downloadError;

        public frmStartUp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies saved preferences into the menu check marks and the form, then starts two
        /// background threads, frmLoading to fill the patch list and CommonLibrary.ClearMemory; as
        /// background threads, neither keeps the process alive once the form has closed.
        /// </summary>
        private void frmStartUp_Load(object sender, EventArgs e)
        {
            listPatch.Visible = true;
            ckAll.Visible = false;
            Thread loadingThread = new Thread(frmLoading);
            Thread memCleanThread = new Thread(MainLib.CommonLibrary.ClearMemory);
            // Turns off the cross-thread control check, so reads such as listPatch.Items[i] made
            // from worker threads do not raise an exception.
            Control.CheckForIllegalCrossThreadCalls = false;
            loadingThread.IsBackground = true;
            memCleanThread.IsBackground = true;
            this.Text = string.Format("{0} {1} Language: {2}", Application.ProductName, Application.ProductVersion,Application.CurrentCulture);
            tsMinToTray.Checked = Convert.ToBoolean(UserPerference.MinToTray);
            tsCloseToTray.Checked = Convert.ToBoolean(UserPerference.CloseToTray);
            TopMostStrip.Checked = Convert.ToBoolean(UserPerference.TopMost);
            tsOpenDisplay.Checked = Convert.ToBoolean(UserPerference.Display);
            tsCurrentDir.Text = UserPerference.HotFixStoreDir;
            // Download and install paths are built by appending a KB number straight onto
            // HotfixPath, so it must end with a separator; tsChangeDir_Click guarantees this for
            // paths chosen in the dialog.
            GlobalParams.HotfixPath = tsCurrentDir.Text;
            // At most one of the four after-install items gets checked; a stored value outside
            // these cases leaves all four unchecked, and InstallPatch then only turns the monitor
            // on at the end.
            switch (UserPerference.InstallAfter)
            {
                case MainLib.UserPerference.InstallAfterMethod.Nothing:
                    tsNothing.Checked = true;
                    break;
                case MainLib.UserPerference.InstallAfterMethod.CheckStatus:
                    tsCheckStatus.Checked = true;
                    break;
                case MainLib.UserPerference.InstallAfterMethod.RestartComputer:
                    tsRestart.Checked = true;
                    break;
                case MainLib.UserPerference.InstallAfterMethod.Shutdown:
                    tsShutdown.Checked = true;
                    break;
            }
            // If neither channel ends up checked, checkUpdate falls back to the "program" feed.
            switch (UserPerference.UpdateChannelSwitch)
            {
                case MainLib.UserPerference.UpdateChannel.Stable:
                    tsStable.Checked = true;
                    break;
                case MainLib.UserPerference.UpdateChannel.Flash:
                    tsFlash.Checked = true;
                    break;
            }
            if (TopMostStrip.Checked)
            {
                this.TopMost = true;
            }
            // Both threads start only after the preferences above are applied, so frmLoading sees
            // the final state of the channel items when it runs the update check.
            loadingThread.Start();
            memCleanThread.Start();
        }


        /// <summary>
        /// Runs on the loading thread. It runs six check steps inside one Invoke, reads the patch
        /// table on this thread and posts each new row back through Invoke, then reveals the list
        /// and enables installing. If any check step throws, the message is shown, the application
        /// exits and the database phase is skipped.
        /// </summary>
        public void frmLoading()
        {
            //Load Start
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\HotFix");
            // These subkey names are the installed hotfixes that database rows are compared
            // against; if the HotFix key does not exist, OpenSubKey returns null and this call
            // throws.
            string[] keyNames = rKey.GetSubKeyNames();
            int keyNumber = 1;
            bool goNext = false;
            // intTime selects the check step; it starts at 1 and goes up by one on each loop pass
            // until step 6 sets goNext.
            int intTime = 1;
            //System checker
            this.Invoke(new Action(delegate
            {
                try
                {
                    // The whole loop runs on the UI thread because it sits inside Invoke; each
                    // pass sleeps 20 ms and advances pgStatus by its step of 5, so six passes fill
                    // 30 of the bar's 300.
                    while (goNext == false)
                    {
                        switch (intTime)
                        {
                            case 1:
                                //CheckSystemEnv
                                tsStatus.Text = _resources.GetString("zCheckingSystemEnv");
                                // A 64-bit OS ends start-up: the thrown message is shown by the
                                // catch below, which then exits the application.
                                if (Environment.Is64BitOperatingSystem) { throw new Exception(_resources.GetString("zSystemRunInX64")); }
                                //SystemX64
                                break;
                            case 2:
                                // Any build number below 2600 ends start-up the same way.
                                if (Convert.ToInt16(Environment.OSVersion.Version.Build.ToString()) < 2600) { throw new Exception(_resources.GetString("zCurrentSystemIsntXP")); }
                                //SystemVer
                                break;
                            // IEVer is the first character of the Internet Explorer Version
                            // registry value, e.g. a value that starts "8." gives 8; field 8 of
                            // each patch row is later compared with it.
                            case 3:
                                //SystemIE
                                GlobalParams.IEVer = Convert.ToInt16(Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer").GetValue("Version").ToString().Substring(0, 1));
                                break;
                            // Runs the update check directly; the click handler ignores its null
                            // sender and arguments.
                            case 4:
                                //Check Update
                                tsCheckUpdate_Click(null, null);
                                break;
                            case 5:
                                // A file named RunInImage next to the executable moves
                                // GlobalParams.TempPath to the TEMP environment folder, expanded
                                // to a full path and given a trailing backslash.
                                if (File.Exists(Application.StartupPath + @"\RunInImage"))
                                {
                                    GlobalParams.TempPath = new DirectoryInfo(Environment.GetEnvironmentVariable("TEMP")).FullName + @"\";
                                }
                                break;
                            case 6:
                                // Only reaching step 6 leaves goNext true; that flag is what lets
                                // the database phase run after Invoke returns.
                                goNext = true;
                                //Goto Next Step
                                break;
                        }
                        intTime += 1;
                        System.Threading.Thread.Sleep(20);
                        pgStatus.PerformStep();
                    }
                }
                catch (Exception e)
                {
                    // goNext stays false here, so once Invoke returns the method leaves before
                    // touching the database.
                    MessageBox.Show(e.Message);
                    Application.Exit();
                }
                // From here on, each listed patch moves the bar by 1 instead of 5.
                pgStatus.Step = 1;
                tsStatus.Text = _resources.GetString("zCheckUpdate");
            }));
            if (goNext == false) { return; }
            
            //Fetch Database
            try
            {
                DataSQLConn.ConnectionString = GlobalParams.Dataconstr;
                if (DataSQLConn.State != ConnectionState.Open)
                {
                    DataSQLConn.Open();
                }
                datasqlcmd.Connection = DataSQLConn;
                // The code below assumes this field order in the result: 1 KB number, 2
                // importance, 4 type code, 5 size in bytes, 7 status and 8 required IE version.
                datasqlcmd.CommandText = CommonLibrary.SelectDatabase("system", "*", "", 0, 0);
                SQLiteDataReader sqldatareader = datasqlcmd.ExecuteReader();
                keyNumber = 1;
                this.Invoke(new Action(delegate
                {
                    tsStatus.Text = _resources.GetString("zInputUpdate");
                }));
                while (sqldatareader.Read())
                {
                    // A field-8 value of 0 lists the row for every IE version; any other value
                    // must equal IEVer. The single | evaluates both comparisons.
                    int checkSystem = Convert.ToInt16(sqldatareader.GetValue(8).ToString());
                    if ((checkSystem == 0) | (checkSystem == GlobalParams.IEVer))
                    {
                        string fieldText = sqldatareader.GetValue(1).ToString();
                        bool runUpdate = true;
                        // A row is dropped if any registry name, once the KB prefix and the listed
                        // suffixes are removed, equals its KB number; e.g. both KB123456-v2 and
                        // KB123456_WM9 reduce to 123456.
                        foreach (string KBName in keyNames)
                        {
                            string  compareInfo;
                            compareInfo = KBName;
                            compareInfo = compareInfo.Replace("KB", "");
                            compareInfo = compareInfo.Replace("-v2", "");
                            compareInfo = compareInfo.Replace("-v3", "");
                            compareInfo = compareInfo.Replace("-v4", "");
                            compareInfo = compareInfo.Replace("_WM8", "");
                            compareInfo = compareInfo.Replace("_WM9", "");
                            compareInfo = compareInfo.Replace("_WM10", "");
                            compareInfo = compareInfo.Replace("_WM11", "");
                            if (fieldText == compareInfo)
                            {
                                runUpdate = false;
                            }
                        }
                        if (runUpdate == true)
                        {
                            // The item's own text stays empty and fields 1 onward become sub-items
                            // 1 onward, so each sub-item index equals its field index;
                            // InstallPatch relies on sub-item 1 holding the KB number and sub-item
                            // 7 the status.
                            int i = 1;
                            ListViewItem patchItem = new ListViewItem();
                            patchItem.Text = "";
                            while (i < sqldatareader.FieldCount)
                            {
                                fieldText = sqldatareader.GetValue(i).ToString();
                                switch (i)
                                {
                                    case 1:
                                        // E.g. 123456 is shown as KB123456; InstallPatch strips
                                        // the prefix again before querying.
                                        fieldText = "KB" + fieldText;
                                        break;
                                    case 2:
                                        // Importance codes 1 and 0 get localized labels; any other
                                        // value is shown as the raw number.
                                        switch (Convert.ToInt16(fieldText))
                                        {
                                            case 1:
                                                fieldText = _resources.GetString("zImportance");
                                                break;
                                            case 0:
                                                fieldText = _resources.GetString("zRecommend");
                                                break;
                                        }
                                        break;
                                    case 4:
                                        // Type codes 0, 1 and 2 get labels, and any other number
                                        // is shown as unknown.
                                        switch (Convert.ToInt16(fieldText))
                                        {
                                            case 1:
                                                fieldText = _resources.GetString("zExclusive");
                                                break;
                                            case 0:
                                                fieldText = _resources.GetString("zShare");
                                                break;
                                            case 2:
                                                fieldText = _resources.GetString("zCustom");
                                                break;
                                            default:
                                                fieldText = _resources.GetString("zUnknown");
                                                break;
                                        }
                                        break;
                                    case 5:
                                        // Bytes are divided by 1024, and values from 900 KB up are
                                        // divided again: 512000 gives "500.0KB", 921600 gives 900,
                                        // which is not below 900, so "0.9MB", and 2097152 gives
                                        // "2.0MB".
                                        decimal DataSize = Convert.ToDecimal(fieldText) / 1024;
                                        if (DataSize < 900)
                                        {
                                            fieldText = DataSize.ToString("0.0") + "KB";
                                        }
                                        else
                                        {
                                            DataSize = DataSize / 1024;
                                            fieldText = DataSize.ToString("0.0") + "MB";
                                        }
                                        break;
                                    case 7:
                                        // The status column always starts with the needs-repair
                                        // text, whatever field 7 holds; InstallPatch overwrites it
                                        // for each item it processes.
                                        fieldText = _resources.GetString("zNeedRepair");
                                        break;
                                }
                                patchItem.SubItems.Add(fieldText);
                                i++;
                            }
                            // The item is built on this thread but added on the UI thread, and
                            // each addition steps the bar by 1.
                            this.Invoke(new Action(delegate
                            {
                                listPatch.Items.Add(patchItem);
                                keyNumber += 1;
                                pgStatus.PerformStep();
                            }));
                            runUpdate = false;
                        }
                    }
                }
                sqldatareader.Close();
                this.Invoke(new Action(delegate
                {
                    // All rows start checked and ckAll is set. The ItemCheck handler is attached
                    // only afterwards, because while pgStatus is still visible it would undo these
                    // checks.
                    foreach (ListViewItem listitem in listPatch.Items)
                    {
                        listitem.Checked = true;
                    }
                    ckAll.Checked = true;
                    listPatch.ItemCheck += new ItemCheckEventHandler(listPatch_ItemCheck);
                    tsStatus.Text = _resources.GetString("zWait");
                    // Steps the bar to its maximum so the loading phase always ends full;
                    // PerformStep stops at Maximum, so the loop ends even if rows already filled
                    // the bar.
                    while (pgStatus.Value != pgStatus.Maximum)
                    {
                        pgStatus.PerformStep();
                        //time filler
                    }
                    // dataCount is the number of listed patches and bounds the counting loop in
                    // InstallPatch.
                    dataCount = listPatch.Items.Count;
                }));

            }
            catch (Exception e)
            {
                this.Invoke(new Action(delegate
                {
                    MessageBox.Show(e.Message);
                }));
            }
            finally
            {
                // Closes the shared connection whether the read succeeded or not; InstallPatch
                // opens it again on demand.
                if (DataSQLConn != null)
                {
                    DataSQLConn.Close();
                }
            }
            this.Invoke(new Action(delegate
            {
                // Resetting the bar and hiding it also releases the ItemCheck lock, so from here
                // the user can change the selection.
                pgStatus.Visible = false;
                pgStatus.Value = 0;
                listPatch.Visible = true;
                ckAll.Visible = true;
                btnInstall.Enabled = true;
                tsStatus.Text = _resources.GetString("zFromWhere");
                // The donation prompt appears only when CommonLibrary.Randomize(1, 10000) returns
                // below 4000.
                if (CommonLibrary.Randomize(1, 10000) < 4000)
                {
                  // The resource text stores line breaks as literal backslash sequences, which are
                  // turned into real CR and LF before display.
                  if (MessageBox.Show(_resources.GetString("zDonateInfo").Replace(@"\r", "\r").Replace(@"\n", "\n"), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                  {
                        Donate();
                  }
                }
            }));
        }

        /// <summary>
        /// The button caption acts as the state. The start caption launches InstallPatch on a
        /// background thread and switches to the cancel caption; cancel aborts that thread after
        /// confirmation and switches to the restart caption; restart relaunches the application.
        /// The temp folder is emptied first on every click.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        { 
            MainLib.CommonLibrary.CleanUpFolder(GlobalParams.TempPath);
            if (btnInstall.Text == _resources.GetString("zTipFixAll"))
            {
                MessageBox.Show(_resources.GetString("zTipBeforeStart").Replace(@"\n", "\n").Replace(@"\r", "\r"));
                // The caption changes before the thread starts, so any later click is handled as a
                // cancel request.
                btnInstall.Text = _resources.GetString("zTipCancel");
                InstallPatchThread = new Thread(InstallPatch);
                InstallPatchThread.IsBackground = true;
                InstallPatchThread.Start();
                // The store directory from the preferences is created if it does not exist.
                if (!Directory.Exists(UserPerference.HotFixStoreDir))
                {
                    Directory.CreateDirectory(UserPerference.HotFixStoreDir);
                }

            }
            else if (btnInstall.Text == _resources.GetString("zTipRestartProgram"))
            {
                Application.Restart();
            }
            else if (btnInstall.Text == _resources.GetString("zTipCancel"))
            {
                if (MessageBox.Show(_resources.GetString("zTipCancelTip"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        // Aborts the install thread wherever it is in its loop; rows already
                        // processed keep their status text, and only a restart resets the list.
                        InstallPatchThread.Abort();
                    }
                    catch (ThreadAbortException) { }
                    catch (ThreadInterruptedException) { }
                    btnInstall.Text = _resources.GetString("zTipRestartProgram");
                }
            }
        }
        
        /// <summary>
        /// Runs on InstallPatchThread. It counts the checked rows to size the bar, then for each
        /// checked row looks up type and link by KB number, downloads the package if it is absent,
        /// extracts and adjusts it when type is 1, runs the installer and maps its exit code to a
        /// status. At the end it restores the UI and applies the after-install option.
        /// </summary>
        private void InstallPatch()
        {
            this.Invoke(new Action(() => { tsStatus.Text = _resources.GetString("zWait"); }));
            string cmdPath, cmdParam;
            // Every installer run gets these switches, so any restart is left to the after-install
            // option handled at the end.
            cmdParam = "/norestart /quiet";
            int SelectedItems;
            SelectedItems = 0;
            // The list is made 10 pixels shorter while the bar is shown and gets the 10 pixels
            // back at the end.
            InvokeHelper.Set(listPatch, "Height", Convert.ToInt16(InvokeHelper.Get(listPatch, "Height")) - 10);
            InvokeHelper.Set(pgStatus, "Visible", true);
            Action countIfChecked = null;

            //Get Selected Items
            for (int i = 0; i < dataCount; i++)
            {
                // The delegate is created once but captures the loop variable i, so each Invoke
                // reads the row at the current index; e.g. with three rows of which two are
                // checked, SelectedItems ends at 2.
                if (countIfChecked == null)
                { countIfChecked = new Action(delegate { if (Convert.ToBoolean(InvokeHelper.Get(listPatch, listPatch.Items[i], "Checked"))) { SelectedItems += 1; } }); }
                this.Invoke(countIfChecked);
            }
            DataSQLConn.ConnectionString = GlobalParams.Dataconstr;

            // With nothing checked, the application simply exits.
            if (SelectedItems == 0) { this.Invoke(new Action(() => Application.Exit())); return; }
            // Each patch advances the bar twice, before and after running its installer, so three
            // selected patches give a maximum of 6.
            InvokeHelper.Set(pgStatus, "Maximum", SelectedItems * 2);
            // This loop is bounded by the list's current item count, read through InvokeHelper,
            // rather than by dataCount.
            for (int i = 0; i < Convert.ToInt16(InvokeHelper.Get(listPatch, listPatch.Items, "Count")); i++)
            {
                //Each with Holding 
                if (Convert.ToBoolean(InvokeHelper.Get(listPatch, listPatch.Items[i], "Checked")))
                {
                    this.Invoke(new Action(delegate { tsStatus.Text = _resources.GetString("zApplyUpdate"); }));
                    string kbNumber;
                    // Strips any wrapper text, spaces, braces, colons and the KB prefix, so e.g.
                    // "ListViewSubItem: {KB123456}" or "KB123456" both become "123456".
                    kbNumber = (InvokeHelper.Get(listPatch, listPatch.Items[i].SubItems[1], "Text")).ToString().Replace("ListViewSubItem", "");
                    kbNumber = kbNumber.Replace(" ", "");
                    kbNumber = kbNumber.Replace("KB", "");//KB
                    kbNumber = kbNumber.Replace("{", "");
                    kbNumber = kbNumber.Replace("}", "");
                    kbNumber = kbNumber.Replace(":", "");
                    string SQLPath = "";
                    // Sub-item 7 is the status column; its text is updated at each stage of this
                    // patch.
                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zPreparing"));
                    try
                    {
                        SQLiteCommand updatedbsqlcmd = new SQLiteCommand();
                        // frmLoading's finally closed the shared connection, so it is reopened
                        // here when needed.
                        if (DataSQLConn.State != ConnectionState.Open) { DataSQLConn.Open(); }
                        updatedbsqlcmd.Connection = DataSQLConn;
                        updatedbsqlcmd.CommandText = CommonLibrary.SelectDatabase("system", "custom, downlink", "kbnumber = @kbnumber", 0, 0);
                        updatedbsqlcmd.Parameters.AddWithValue("@kbnumber", kbNumber.Replace("KB", ""));
                        SQLiteDataReader sqldatareader = updatedbsqlcmd.ExecuteReader();
                        while (sqldatareader.Read())
                        {
                            // The download link is stored Base64-encoded in field 1 of this query
                            // and decoded before use.
                            SQLPath = CommonLibrary.Base64DecodeString(sqldatareader.GetValue(1).ToString());
                            switch (SQLPath.Substring(0, 6))
                            {
                                case "http:/":
                                case "ftp://":
                                    break;
                                default:
                                    if (SQLPath.Substring(6, 1) != "/")
                                    {
                                        SQLPath = "http://" + SQLPath;
                                    }
                                    break;
                            }
                            // A package already stored as {HotfixPath}{kb}.exe is reused, and no
                            // download takes place.
                            if (!File.Exists(string.Format("{0}{1}.exe", GlobalParams.HotfixPath, kbNumber)))
                            {
                                bool runDownloader;
                                try
                                {
                                    WebClient client = new WebClient();
                                    ServicePointManager.DefaultConnectionLimit = 4096;
                                    Uri uri = new Uri(SQLPath);
                                    client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(OnDownloadCompleted);
                                    client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
                                    // onFileDownloadThread spins in ThreadSleep until
                                    // OnDownloadCompleted aborts it, and the loop below polls its
                                    // state every 50 ms, so this thread blocks until the
                                    // asynchronous download ends.
                                    onFileDownloadThread = new Thread(new ThreadStart(ThreadSleep));
                                    onFileDownloadThread.Start();
                                    // Downloads under a .filepart name, so an incomplete file
                                    // never satisfies the .exe existence check above.
                                    client.DownloadFileAsync(uri, string.Format("{0}{1}.filepart", GlobalParams.HotfixPath, kbNumber));

                                    while (onFileDownloadThread.ThreadState == System.Threading.ThreadState.Running)
                                    {
                                        Thread.Sleep(50);
                                    }
                                    // A non-null error from OnDownloadCompleted is rethrown so
                                    // that the catch marks this download as failed.
                                    if (downloadError != null) { throw downloadError; }
                                    runDownloader = true;
                                }
                                catch
                                {
                                    runDownloader = false;
                                }
                                if (runDownloader == true)
                                {
                                    // Only a completed download is renamed to the .exe name that
                                    // the install step runs.
                                    File.Move(string.Format("{0}{1}.filepart", GlobalParams.HotfixPath, kbNumber), string.Format("{0}{1}.exe", GlobalParams.HotfixPath, kbNumber));
                                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zProcessing"));
                                    this.Invoke(new Action(delegate { tsStatus.Text = _resources.GetString("zProcessing"); }));
                                }
                                else
                                {
                                    //Failed on Download
                                    MainLib.CommonLibrary.CleanUpFolder(GlobalParams.TempPath);
                                    File.Delete(GlobalParams.HotfixPath + kbNumber + ".filepart");
                                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zDownloadFailure"));
                                    // break leaves the reader loop for this patch, so nothing is
                                    // installed for it; the outer loop continues with the next
                                    // checked row.
                                    break;
                                }
                            }
                            bool bExtraMode;
                            // A type value of 1 selects the extract path; any other value runs the
                            // downloaded package directly.
                            if (Convert.ToInt16(sqldatareader.GetValue(0).ToString()) == 1)
                            {
                                bExtraMode = false;
                                cmdPath = string.Format("{0}{1}.exe", GlobalParams.HotfixPath, kbNumber);
                                // The package extracts itself quietly into TempPath; only exit
                                // code 0 continues to the install step.
                                int processReturn = CommonLibrary.GetProcessReturn(cmdPath, string.Format("/quiet /extract:\"{0}\"", GlobalParams.TempPath));
                                switch (processReturn)
                                {
                                    case 0:
                                        InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zProcessing"));
                                        break;
                                    default:
                                        InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zProcessFailed"));
                                        // continue moves to the next reader row, so a failed
                                        // extraction installs nothing for this patch and skips
                                        // both of its progress steps.
                                        continue;
                                }
                                // Passes the path of the extracted update.exe to PatchModify.XP
                                // before that file is run.
                                MainLib.PatchModify.XP(string.Format("{0}{1}{2}", GlobalParams.TempPath, @"update\", "update.exe"));
                                // When the extracted folder holds update_SP3QFE.inf, that
                                // condition entry is cut from the file before update.exe reads it.
                                if (File.Exists(string.Format("{0}\\update\\update_SP3QFE.inf", GlobalParams.TempPath)))
                                {
                                    // The file is read and written back with Encoding.Default, so
                                    // its remaining text keeps the encoding it was read with.
                                    StreamReader SR = new StreamReader(string.Format("{0}\\update\\update_SP3QFE.inf", GlobalParams.TempPath), Encoding.Default);
                                    string infLine;
                                    infLine = SR.ReadToEnd().Replace("condition=CompositeOp,OrOp,Prereq.XPInstallEmbedded.Section", "");
                                    SR.Close();
                                    SR.Dispose();
                                    StreamWriter SW = new StreamWriter(string.Format("{0}\\update\\update_SP3QFE.inf", GlobalParams.TempPath), false, Encoding.Default);
                                    SW.Write(infLine);
                                    SW.Close();
                                    SW.Dispose();
                                }
                                InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zInstalling"));
                            }
                            else
                            {
                                // In this mode the downloaded package itself is the installer.
                                bExtraMode = true;
                            }
                            // First progress step for this patch, taken before its installer runs.
                            InvokeHelper.Invoke(pgStatus, "PerformStep", new object[] { });
                            //Start Installing...
                            if (bExtraMode == true)
                            {
                                cmdPath = string.Format("{0}{1}.exe", GlobalParams.HotfixPath, kbNumber);
                            }
                            else
                            {
                                cmdPath = string.Format("{0}{1}{2}", GlobalParams.TempPath, @"update\", "update.exe");
                            }
                            // Runs the chosen installer with the quiet no-restart switches and
                            // waits for its exit code.
                            int processReturn2 = CommonLibrary.GetProcessReturn(cmdPath, cmdParam);
                            // Exit code 0 means success, 3010 maps to the reboot-needed status,
                            // and any other code is shown as a failure.
                            switch (processReturn2)
                            {
                                case 0:
                                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zInstallSuccess"));
                                    break;
                                case 3010:
                                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zInstallReboot"));
                                    break;
                                default:
                                    InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zInstallFailed"));
                                    break;
                            }
                            // Second progress step for this patch, taken after its status is
                            // written.
                            InvokeHelper.Invoke(pgStatus, "PerformStep", new object[] { });
                        }
                        sqldatareader.Close();
                        updatedbsqlcmd.Dispose();
                    }
                    catch(System.ArgumentOutOfRangeException){ InvokeHelper.Set(listPatch, listPatch.Items[i].SubItems[7], "Text", _resources.GetString("zDownloadFailure")); }
                    catch (Exception e)
                    {
                        // Any other error is shown in a message box, and the loop moves on to the
                        // next checked row.
                        this.Invoke(new Action(delegate
                        {
                            MessageBox.Show(e.Message);
                        }));
                    }
                    this.Invoke(new Action(delegate
                    {
                        tsStatus.Text = _resources.GetString("zCleaning");
                    }));
                }

            }
            // Runs once the loop has finished: it restores the list and bar, sets the button to
            // restart, and then applies the after-install option.
            this.Invoke(new Action(delegate
            {
                pgStatus.Value = 0;
                pgStatus.Visible = false;
                /*
                * We dont need Scroll Bar.
                */
                listPatch.Height = listPatch.Height + 10;
                btnInstall.Enabled = true;
                btnInstall.Text = _resources.GetString("zTipRestartProgram");
                tsStatus.Text = _resources.GetString("zWaitUserOrder");
                // SC_MONITORPOWER with lParam -1 powers the monitor on, so a display turned off
                // during the run wakes up.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MONITORPOWER, -1);
                // The options are tested in this order and the first match returns. Check status
                // restarts the program, which rebuilds the list from the registry, so only patches
                // still missing are shown. Restart and shutdown first enable the shutdown
                // privilege that ExitWindowsEx requires.
                if (tsCheckStatus.Checked)
                {
                    Application.Restart();
                    return;
                }
                if (tsRestart.Checked == true)
                {
                    EnableShutdownPrivilege();
                    ExitWindowsEx(EWX_REBOOT, 0);
                    Application.Exit();
                    return;
                }
                if (tsShutdown.Checked == true)
                {
                    EnableShutdownPrivilege();
                    ExitWindowsEx(EWX_SHUTDOWN, 0);
                    Application.Exit();
                    return;
                }
                // Reached only with the nothing option or none set; broadcasts the power-on
                // command to all top-level windows.
                if (tsOpenDisplay.Checked)
                {
                    SendMessage(HWND_BROADCAST, WM_SYSCOMMAND, SC_MONITORPOWER, -1);
                }
            }));
        }

        private void OnDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Shows the localized downloading text followed by the percentage, e.g. "... 45%...".
            this.Invoke(new Action(delegate { tsStatus.Text = string.Format("{0} {1}%...", _resources.GetString("zDownloading"), e.ProgressPercentage.ToString()); }));
        }

        private void OnDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Invoke(new Action(delegate { tsStatus.Text = _resources.GetString("zProcessing"); }));
            // Stores the error, null on success, for InstallPatch to rethrow, then aborts the spin
            // thread so that InstallPatch's polling loop ends.
            downloadError = e.Error;
            try
            {
                onFileDownloadThread.Abort();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Has no work of its own: its thread counts as Running until OnDownloadCompleted aborts
        /// it, which is the signal InstallPatch waits for.
        /// </summary>
        private void ThreadSleep()
        {
            while (true)
            {
            }
        }

        private void frmStartUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are turned into hiding when close-to-tray is on;
            // Application.Exit and other close reasons still close the form.
            if ((e.CloseReason == CloseReason.UserClosing) && (tsCloseToTray.Checked == true))
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
                this.Hide();
            }
        }

        private void frmStartUp_Resize(object sender, EventArgs e)
        {
            // With minimize-to-tray on, a minimized window is hidden and can be brought back by
            // double-clicking the tray icon.
            if ((this.WindowState == FormWindowState.Minimized) && (tsMinToTray.Checked == true))
            {
                this.Hide();
                this.WindowState = FormWindowState.Minimized;
            }
        }

        private void tsOpenHotfixPath_Click(object sender, EventArgs e)
        {
            // The path is quoted so that folders containing spaces open correctly in Explorer.
            System.Diagnostics.Process.Start("explorer.exe", string.Format("\"{0}\"", GlobalParams.HotfixPath));
        }

        private void tsClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Each of the four after-install handlers stores its option in UserPerference and leaves
        /// its own item as the only checked one of the four, which InstallPatch reads at the end of
        /// a run.
        /// </summary>
        private void tsCheckStatus_Click(object sender, EventArgs e)
        {
            UserPerference.InstallAfter = MainLib.UserPerference.InstallAfterMethod.CheckStatus;
            tsCheckStatus.Checked = true;
            tsRestart.Checked = false;
            tsShutdown.Checked = false;
            tsNothing.Checked = false;
            this.Refresh();
        }

        private void tsRestart_Click(object sender, EventArgs e)
        {
            UserPerference.InstallAfter = MainLib.UserPerference.InstallAfterMethod.RestartComputer;
            tsCheckStatus.Checked = false;
            tsRestart.Checked = true;
            tsShutdown.Checked = false;
            tsNothing.Checked = false;
            this.Refresh();
        }

        private void tsShutdown_Click(object sender, EventArgs e)
        {
            UserPerference.InstallAfter = MainLib.UserPerference.InstallAfterMethod.Shutdown;
            tsCheckStatus.Checked = false;
            tsRestart.Checked = false;
            tsShutdown.Checked = true;
            tsNothing.Checked = false;
            this.Refresh();
        }

        private void tsNothing_Click(object sender, EventArgs e)
        {
            UserPerference.InstallAfter = MainLib.UserPerference.InstallAfterMethod.Nothing;
            tsCheckStatus.Checked = false;
            tsRestart.Checked = false;
            tsShutdown.Checked = false;
            tsNothing.Checked = true;
            this.Refresh();
        }

        private void tsMinToTray_Click(object sender, EventArgs e)
        {
            // Flips the stored preference and the check mark together, so the Resize handler and
            // the saved setting always agree.
            if (tsMinToTray.Checked == true)
            {
                UserPerference.MinToTray = MainLib.UserPerference.TrayPerference.MinToTray.No;
                tsMinToTray.Checked = false;
                this.Refresh();
            }
            else
            {
                UserPerference.MinToTray = MainLib.UserPerference.TrayPerference.MinToTray.Yes;
                tsMinToTray.Checked = true;
                this.Refresh();
            }
        }

        private void tsCloseToTray_Click(object sender, EventArgs e)
        {
            // Flips close-to-tray in the preferences and in the menu; FormClosing reads the check
            // mark.
            if (tsCloseToTray.Checked == true)
            {
                UserPerference.CloseToTray = MainLib.UserPerference.TrayPerference.CloseToTray.No;
                tsCloseToTray.Checked = false;
                this.Refresh();
            }
            else
            {
                UserPerference.CloseToTray = MainLib.UserPerference.TrayPerference.CloseToTray.Yes;
                tsCloseToTray.Checked = true;
                this.Refresh();
            }
        }

        private void tsCloseDisplay_Click(object sender, EventArgs e)
        {
            // lParam 2 with SC_MONITORPOWER, broadcast to all top-level windows, turns the
            // monitors off.
            SendMessage(HWND_BROADCAST, WM_SYSCOMMAND, SC_MONITORPOWER, 2);
        }

        private void tsFreeMemory_Click(object sender, EventArgs e)
        {
            // Runs empty.exe from ToolPath with the argument "*.*", with no window and with its
            // output redirected.
            Process MainToolEmpty = new Process();
            ProcessStartInfo MainToolEmptyInfo = new ProcessStartInfo(GlobalParams.ToolPath + "empty.exe");
            MainToolEmptyInfo.Arguments = "*.*";
            MainToolEmptyInfo.CreateNoWindow = true;
            MainToolEmptyInfo.RedirectStandardError = true;
            MainToolEmptyInfo.RedirectStandardOutput = true;
            MainToolEmptyInfo.UseShellExecute = false;
            MainToolEmptyInfo.ErrorDialog = false;
            MainToolEmpty.StartInfo = MainToolEmptyInfo;
            MainToolEmpty.Start();
            // Waits at most four seconds and then reads standard output, whether or not the tool
            // has finished.
            MainToolEmpty.WaitForExit(4 * 1000);
            StreamReader ReadTask = MainToolEmpty.StandardOutput;
            string EmptyOutput = ReadTask.ReadToEnd();
            MainToolEmpty.Close();
            // A message box appears only when the tool printed something.
            if (EmptyOutput != "")
            {
                MessageBox.Show(EmptyOutput);
            }
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new Action(delegate
            {
                // Applies ckAll's state to every row; while an install is running, the ItemCheck
                // handler undoes these changes.
                if (ckAll.Checked)
                {
                    foreach (ListViewItem listitem in listPatch.Items)
                    {
                        listitem.Checked = true;
                    }
                }
                else
                {
                    foreach (ListViewItem listitem in listPatch.Items)
                    {
                        listitem.Checked = false;
                    }
                }
            }));
        }

        private void tsCheckUpdate_Click(object sender, EventArgs e)
        {
            checkUpdate();
        }

        /// <summary>
        /// Sets the remind-later option to 12 hours and starts an AutoUpdater.NET check against the
        /// feed named after the selected channel: "quick" for flash, otherwise "program".
        /// </summary>
        private void checkUpdate()
        {
            string updateProgram = "program";
            AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage = true;
            AutoUpdaterDotNET.AutoUpdater.LetUserSelectRemindLater = true;
            AutoUpdaterDotNET.AutoUpdater.RemindLaterAt = 12;
            AutoUpdaterDotNET.AutoUpdater.RemindLaterTimeSpan = AutoUpdaterDotNET.RemindLaterFormat.Hours;
            // This later assignment is the value in effect when Start runs.
            AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage = false;

            if (tsFlash.Checked)
            {
                updateProgram = "quick";
            }
            else if (tsStable.Checked)
            {
                updateProgram = "program";
            }
            AutoUpdaterDotNET.AutoUpdater.Start(string.Format("http://update.patchsite.example/program/{0}.xml",updateProgram));
        }

        private void tsHomePage_Click(object sender, EventArgs e)
        {
            Process.Start("iexplore.exe", "http://www.patchsite.example");
        }

        private void tsSubmitNew_Click(object sender, EventArgs e)
        {
            Process.Start("iexplore.exe", "http://www.patchsite.example/submit/");
        }

        private void tsAbout_Click(object sender, EventArgs e)
        {
            // The about box is modal, so the main form waits until it closes.
            frmAbout aboutForm = new frmAbout();
            aboutForm.ShowDialog();
        }

        private void notifyIcon1_MouseDoubleClick_1(object sender, MouseEventArgs e)
        {
            // Restores a window that was hidden by the tray options and gives it focus.
            Show();
            WindowState = FormWindowState.Normal;
            Focus();
        }

        private void TopMostStrip_Click(object sender, EventArgs e)
        {
            // Toggles the stored preference and the form's TopMost flag together; Load reapplies
            // the flag at the next start.
            if (TopMostStrip.Checked)
            {
                TopMostStrip.Checked = false;
                UserPerference.TopMost = MainLib.UserPerference.isTopMost.No;
                this.TopMost = false;
            }
            else
            {
                TopMostStrip.Checked = true;
                UserPerference.TopMost = MainLib.UserPerference.isTopMost.Yes;
                this.TopMost = true;
            }
        }

        private void tsOfflineImage_Click(object sender, EventArgs e)
        {

        }

        private void tsOpenDisplay_Click(object sender, EventArgs e)
        {
            // This check mark decides whether InstallPatch broadcasts power-on to all windows when
            // it finishes.
            if (tsOpenDisplay.Checked)
            {
                UserPerference.Display = MainLib.UserPerference.DisplayStatus.Close;
                tsOpenDisplay.Checked = false;
                this.Refresh();
            }
            else
            {
                UserPerference.Display = MainLib.UserPerference.DisplayStatus.Open;
                tsOpenDisplay.Checked = true;
                this.Refresh();
            }
        }

        private void listPatch_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // While the progress bar is visible, any check change is undone by putting back the
            // current value, so the set of rows being installed cannot change.
            if (pgStatus.Visible)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        private void tsChangeDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.Description = _resources.GetString("zSetCurrentDir");
            folderBrowserDialog1.SelectedPath = tsCurrentDir.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string strPath = folderBrowserDialog1.SelectedPath;
                // Adds a trailing separator when it is missing, e.g. D:\Patches becomes
                // D:\Patches\, because file names are appended to this path directly.
                if (strPath.Substring(strPath.Length - 1, 1) != Path.DirectorySeparatorChar.ToString())
                {
                    strPath += Path.DirectorySeparatorChar;
                }
                // The new folder is shown in the menu, used at once by downloads and stored in the
                // preferences.
                tsCurrentDir.Text = strPath;
                GlobalParams.HotfixPath = strPath;
                UserPerference.HotFixStoreDir = strPath;
            }
        }

        private void tsFlash_Click(object sender, EventArgs e)
        {
            // The flash and stable handlers store the channel and keep exactly one of the two
            // items checked; checkUpdate reads the check marks.
            UserPerference.UpdateChannelSwitch = MainLib.UserPerference.UpdateChannel.Flash;
            tsFlash.Checked = true;
            tsStable.Checked = false;
            this.Refresh();
        }

        private void tsStable_Click(object sender, EventArgs e)
        {
            UserPerference.UpdateChannelSwitch = MainLib.UserPerference.UpdateChannel.Stable;
            tsFlash.Checked = false;
            tsStable.Checked = true;
            this.Refresh();
        }

        private void tsDonate_Click(object sender, EventArgs e)
        {
            Donate();
        }

        private void Donate()
        {
            Process.Start("iexplore.exe", "http://www.patchsite.example/donate/90.html");
        }

        private void tsLangEnUS_Click(object sender, EventArgs e)
        {
            tsLangZhChs.Checked = false;
            tsLangZhCht.Checked = false;
            tsLangEnUS.Checked = true;
            // Changes the UI culture of the calling thread, which is the UI thread for a click;
            // later resource strings fetched there use the new language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
            ApplyResource();
        }

        private void tsLangZhChs_Click(object sender, EventArgs e)
        {
            tsLangZhCht.Checked = false;
            tsLangEnUS.Checked = false;
            tsLangZhChs.Checked = true;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("zh-Hans");
            ApplyResource();
        }

        private void tsLangZhCht_Click(object sender, EventArgs e)
        {
            tsLangZhChs.Checked = false;
            tsLangEnUS.Checked = false;
            tsLangZhCht.Checked = true;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("zh-Hant");
            ApplyResource();
        }

        /// <summary>
        /// Re-applies localized resources after a language change: top-level controls by name, list
        /// columns by index, both menus recursively, and the form's own "$this" entry last.
        /// </summary>
        private void ApplyResource()
        {
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(frmStartUp));
            foreach (Control ct in this.Controls)
            {
                res.ApplyResources(ct, ct.Name);
            }
            // These names must stay in the same order as the columns added in InitializeComponent,
            // because column i gets the resources of name i.
            string[] columnNames = { "chOrder", "chKBNumber", "chImportance", "chDate", "chCustom", "chSize", "chTitle", "chStatus" };
            for (int i = 0; i < columnNames.Length; i++)
            {
                res.ApplyResources(listPatch.Columns[i], columnNames[i]);
            }
            foreach (ToolStripItem mi in tsMenu.Items)
            {
                ApplyMenuResource(res, mi);
            }
            foreach (ToolStripItem mi in RightMenuTray.Items)
            {
                ApplyMenuResource(res, mi);
            }
            res.ApplyResources(this, "$this");
        }

        private void ApplyMenuResource(System.ComponentModel.ComponentResourceManager res, ToolStripItem mi)
        {
            // Applies the item's own resources and then recurses into its drop-down items, so
            // nested entries such as the language items are also translated.
            res.ApplyResources(mi, mi.Name);
            if (mi is ToolStripMenuItem)
            {
                foreach (ToolStripItem ddmi in ((ToolStripMenuItem)mi).DropDownItems)
                {
                    ApplyMenuResource(res, ddmi);
                }
            }
        }

        /// <summary>
        /// 0xffff is the broadcast window handle, so messages sent to it reach all top-level
        /// windows.
        /// </summary>
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GetCurrentProcess();
        internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
        internal const int TOKEN_QUERY = 0x00000008;
        internal const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        internal const int EWX_LOGOFF = 0x00000000;
        internal const int EWX_SHUTDOWN = 0x00000001;
        internal const int EWX_REBOOT = 0x00000002;
        internal const int EWX_FORCE = 0x00000004;
        internal const int EWX_POWEROFF = 0x00000008;
        internal const int EWX_FORCEIFHUNG = 0x00000010;
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr h, Int32 acc, ref IntPtr phtok);
        /// <summary>
        /// Matches the native layout of a token-privileges block holding exactly one entry: a
        /// count, the 64-bit privilege LUID and its attribute flags, with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TokPriv1Luid
        {
            public Int32 Count;
            public long Luid;
            public Int32 Attr;
        }
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, Int32 len, IntPtr prev, IntPtr relen);
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool ExitWindowsEx(int flg, int rea);

        /// <summary>
        /// Enables SeShutdownPrivilege on this process's token: it opens the token with adjust and
        /// query rights, looks up the privilege's LUID into tp, and enables it with a single-entry
        /// adjustment. InstallPatch calls it before ExitWindowsEx.
        /// </summary>
        private static void EnableShutdownPrivilege()
        {
            IntPtr htok = IntPtr.Zero;
            TokPriv1Luid tp = new TokPriv1Luid { Count = 1, Attr = SE_PRIVILEGE_ENABLED };
            OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
            LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
            AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
        }
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// WM_SYSCOMMAND with SC_MONITORPOWER is the message used here to switch the monitors on
        /// (-1) or off (2).
        /// </summary>
        const uint WM_SYSCOMMAND = 0x0112;
        const int SC_MONITORPOWER = 0xF170;
    }
}
