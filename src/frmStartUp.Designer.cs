using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using updater.MainLib;
using System.Threading;
using System.Data.SQLite;

namespace updater
{
    partial class frmStartUp
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartUp));
            this.listPatch = new System.Windows.Forms.ListView();
            this.chOrder = new System.Windows.Forms.ColumnHeader();
            this.chKBNumber = new System.Windows.Forms.ColumnHeader();
            this.chImportance = new System.Windows.Forms.ColumnHeader();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chCustom = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.chTitle = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.pgStatus = new System.Windows.Forms.ProgressBar();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.tsMenu = new System.Windows.Forms.MenuStrip();
            this.tsFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsOpenHotfixPath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsInstall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAfterInstall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCheckStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsShutdown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNothing = new System.Windows.Forms.ToolStripMenuItem();
            this.tsOpenDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTraySettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMinToTray = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCloseToTray = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStoreDir = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCurrentDir = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChangeDir = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.tsUpdateChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStable = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.tsServer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsWU = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsGlobalSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLanguageSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLangZhChs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLangZhCht = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLangEnUS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCloseDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFreeMemory = new System.Windows.Forms.ToolStripMenuItem();
            this.tsOfflineImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsHomePage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDonate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSubmitNew = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.Process1 = new System.Diagnostics.Process();
            this.RightMenuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenFolderStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMostStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.CheckforUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.tsMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.RightMenuTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // listPatch
            // 
            this.listPatch.AllowColumnReorder = true;
            resources.ApplyResources(this.listPatch, "listPatch");
            this.listPatch.CheckBoxes = true;
            this.listPatch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOrder,
            this.chKBNumber,
            this.chImportance,
            this.chDate,
            this.chCustom,
            this.chSize,
            this.chTitle,
            this.chStatus});
            this.listPatch.FullRowSelect = true;
            this.listPatch.GridLines = true;
            this.listPatch.Name = "listPatch";
            this.listPatch.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listPatch.UseCompatibleStateImageBehavior = false;
            this.listPatch.View = System.Windows.Forms.View.Details;
            // 
            // chOrder
            // 
            resources.ApplyResources(this.chOrder, "chOrder");
            // 
            // chKBNumber
            // 
            resources.ApplyResources(this.chKBNumber, "chKBNumber");
            // 
            // chImportance
            // 
            resources.ApplyResources(this.chImportance, "chImportance");
            // 
            // chDate
            // 
            resources.ApplyResources(this.chDate, "chDate");
            // 
            // chCustom
            // 
            resources.ApplyResources(this.chCustom, "chCustom");
            // 
            // chSize
            // 
            resources.ApplyResources(this.chSize, "chSize");
            // 
            // chTitle
            // 
            resources.ApplyResources(this.chTitle, "chTitle");
            // 
            // chStatus
            // 
            resources.ApplyResources(this.chStatus, "chStatus");
            // 
            // pgStatus
            // 
            resources.ApplyResources(this.pgStatus, "pgStatus");
            this.pgStatus.Maximum = 300;
            this.pgStatus.Name = "pgStatus";
            this.pgStatus.Step = 5;
            // 
            // ckAll
            // 
            resources.ApplyResources(this.ckAll, "ckAll");
            this.ckAll.Name = "ckAll";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // btnInstall
            // 
            resources.ApplyResources(this.btnInstall, "btnInstall");
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // tsMenu
            // 
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFile,
            this.tsSettings,
            this.tsTools,
            this.tsHelp,
            this.tsFeedback});
            resources.ApplyResources(this.tsMenu, "tsMenu");
            this.tsMenu.Name = "tsMenu";
            // 
            // tsFile
            // 
            this.tsFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsOpenHotfixPath,
            this.toolStripSeparator1,
            this.tsClose});
            this.tsFile.Name = "tsFile";
            resources.ApplyResources(this.tsFile, "tsFile");
            // 
            // tsOpenHotfixPath
            // 
            this.tsOpenHotfixPath.Name = "tsOpenHotfixPath";
            resources.ApplyResources(this.tsOpenHotfixPath, "tsOpenHotfixPath");
            this.tsOpenHotfixPath.Click += new System.EventHandler(this.tsOpenHotfixPath_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsClose
            // 
            this.tsClose.Name = "tsClose";
            resources.ApplyResources(this.tsClose, "tsClose");
            this.tsClose.Click += new System.EventHandler(this.tsClose_Click);
            // 
            // tsSettings
            // 
            this.tsSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsInstall,
            this.tsAfterInstall,
            this.tsTraySettings,
            this.tsStoreDir,
            this.toolStripSeparator6,
            this.tsProgram,
            this.tsUpdateChannel,
            this.tsServer,
            this.toolStripSeparator7,
            this.tsGlobalSetting,
            this.tsLanguageSelection});
            this.tsSettings.Name = "tsSettings";
            resources.ApplyResources(this.tsSettings, "tsSettings");
            // 
            // tsInstall
            // 
            resources.ApplyResources(this.tsInstall, "tsInstall");
            this.tsInstall.Name = "tsInstall";
            // 
            // tsAfterInstall
            // 
            this.tsAfterInstall.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCheckStatus,
            this.tsRestart,
            this.tsShutdown,
            this.tsNothing,
            this.tsOpenDisplay});
            this.tsAfterInstall.Name = "tsAfterInstall";
            resources.ApplyResources(this.tsAfterInstall, "tsAfterInstall");
            // 
            // tsCheckStatus
            // 
            this.tsCheckStatus.Name = "tsCheckStatus";
            resources.ApplyResources(this.tsCheckStatus, "tsCheckStatus");
            this.tsCheckStatus.Click += new System.EventHandler(this.tsCheckStatus_Click);
            // 
            // tsRestart
            // 
            this.tsRestart.Name = "tsRestart";
            resources.ApplyResources(this.tsRestart, "tsRestart");
            this.tsRestart.Click += new System.EventHandler(this.tsRestart_Click);
            // 
            // tsShutdown
            // 
            this.tsShutdown.Name = "tsShutdown";
            resources.ApplyResources(this.tsShutdown, "tsShutdown");
            this.tsShutdown.Click += new System.EventHandler(this.tsShutdown_Click);
            // 
            // tsNothing
            // 
            this.tsNothing.Name = "tsNothing";
            resources.ApplyResources(this.tsNothing, "tsNothing");
            this.tsNothing.Click += new System.EventHandler(this.tsNothing_Click);
            // 
            // tsOpenDisplay
            // 
            this.tsOpenDisplay.Name = "tsOpenDisplay";
            resources.ApplyResources(this.tsOpenDisplay, "tsOpenDisplay");
            this.tsOpenDisplay.Click += new System.EventHandler(this.tsOpenDisplay_Click);
            // 
            // tsTraySettings
            // 
            this.tsTraySettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMinToTray,
            this.tsCloseToTray});
            this.tsTraySettings.Name = "tsTraySettings";
            resources.ApplyResources(this.tsTraySettings, "tsTraySettings");
            // 
            // tsMinToTray
            // 
            this.tsMinToTray.Name = "tsMinToTray";
            resources.ApplyResources(this.tsMinToTray, "tsMinToTray");
            this.tsMinToTray.Click += new System.EventHandler(this.tsMinToTray_Click);
            // 
            // tsCloseToTray
            // 
            this.tsCloseToTray.Name = "tsCloseToTray";
            resources.ApplyResources(this.tsCloseToTray, "tsCloseToTray");
            this.tsCloseToTray.Click += new System.EventHandler(this.tsCloseToTray_Click);
            // 
            // tsStoreDir
            // 
            this.tsStoreDir.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCurrentDir,
            this.tsChangeDir});
            this.tsStoreDir.Name = "tsStoreDir";
            resources.ApplyResources(this.tsStoreDir, "tsStoreDir");
            // 
            // tsCurrentDir
            // 
            resources.ApplyResources(this.tsCurrentDir, "tsCurrentDir");
            this.tsCurrentDir.Name = "tsCurrentDir";
            // 
            // tsChangeDir
            // 
            this.tsChangeDir.Name = "tsChangeDir";
            resources.ApplyResources(this.tsChangeDir, "tsChangeDir");
            this.tsChangeDir.Click += new System.EventHandler(this.tsChangeDir_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsProgram
            // 
            resources.ApplyResources(this.tsProgram, "tsProgram");
            this.tsProgram.Name = "tsProgram";
            // 
            // tsUpdateChannel
            // 
            this.tsUpdateChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStable,
            this.tsFlash});
            this.tsUpdateChannel.Name = "tsUpdateChannel";
            resources.ApplyResources(this.tsUpdateChannel, "tsUpdateChannel");
            // 
            // tsStable
            // 
            this.tsStable.Name = "tsStable";
            resources.ApplyResources(this.tsStable, "tsStable");
            this.tsStable.Click += new System.EventHandler(this.tsStable_Click);
            // 
            // tsFlash
            // 
            this.tsFlash.Name = "tsFlash";
            resources.ApplyResources(this.tsFlash, "tsFlash");
            this.tsFlash.Click += new System.EventHandler(this.tsFlash_Click);
            // 
            // tsServer
            // 
            this.tsServer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsWU});
            this.tsServer.Name = "tsServer";
            resources.ApplyResources(this.tsServer, "tsServer");
            // 
            // tsWU
            // 
            this.tsWU.Checked = true;
            this.tsWU.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsWU.Name = "tsWU";
            resources.ApplyResources(this.tsWU, "tsWU");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsGlobalSetting
            // 
            resources.ApplyResources(this.tsGlobalSetting, "tsGlobalSetting");
            this.tsGlobalSetting.Name = "tsGlobalSetting";
            // 
            // tsLanguageSelection
            // 
            this.tsLanguageSelection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLangZhChs,
            this.tsLangZhCht,
            this.tsLangEnUS});
            this.tsLanguageSelection.Name = "tsLanguageSelection";
            resources.ApplyResources(this.tsLanguageSelection, "tsLanguageSelection");
            // 
            // tsLangZhChs
            // 
            this.tsLangZhChs.Name = "tsLangZhChs";
            resources.ApplyResources(this.tsLangZhChs, "tsLangZhChs");
            this.tsLangZhChs.Click += new System.EventHandler(this.tsLangZhChs_Click);
            // 
            // tsLangZhCht
            // 
            this.tsLangZhCht.Name = "tsLangZhCht";
            resources.ApplyResources(this.tsLangZhCht, "tsLangZhCht");
            this.tsLangZhCht.Click += new System.EventHandler(this.tsLangZhCht_Click);
            // 
            // tsLangEnUS
            // 
            this.tsLangEnUS.Name = "tsLangEnUS";
            resources.ApplyResources(this.tsLangEnUS, "tsLangEnUS");
            this.tsLangEnUS.Click += new System.EventHandler(this.tsLangEnUS_Click);
            // 
            // tsTools
            // 
            this.tsTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCloseDisplay,
            this.tsFreeMemory,
            this.tsOfflineImage});
            this.tsTools.Name = "tsTools";
            resources.ApplyResources(this.tsTools, "tsTools");
            // 
            // tsCloseDisplay
            // 
            this.tsCloseDisplay.Name = "tsCloseDisplay";
            resources.ApplyResources(this.tsCloseDisplay, "tsCloseDisplay");
            this.tsCloseDisplay.Click += new System.EventHandler(this.tsCloseDisplay_Click);
            // 
            // tsFreeMemory
            // 
            this.tsFreeMemory.Name = "tsFreeMemory";
            resources.ApplyResources(this.tsFreeMemory, "tsFreeMemory");
            this.tsFreeMemory.Click += new System.EventHandler(this.tsFreeMemory_Click);
            // 
            // tsOfflineImage
            // 
            resources.ApplyResources(this.tsOfflineImage, "tsOfflineImage");
            this.tsOfflineImage.Name = "tsOfflineImage";
            this.tsOfflineImage.Click += new System.EventHandler(this.tsOfflineImage_Click);
            // 
            // tsHelp
            // 
            this.tsHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCheckUpdate,
            this.toolStripSeparator2,
            this.tsHomePage,
            this.tsDonate,
            this.tsAbout});
            this.tsHelp.Name = "tsHelp";
            resources.ApplyResources(this.tsHelp, "tsHelp");
            // 
            // tsCheckUpdate
            // 
            this.tsCheckUpdate.Name = "tsCheckUpdate";
            resources.ApplyResources(this.tsCheckUpdate, "tsCheckUpdate");
            this.tsCheckUpdate.Click += new System.EventHandler(this.tsCheckUpdate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsHomePage
            // 
            this.tsHomePage.Name = "tsHomePage";
            resources.ApplyResources(this.tsHomePage, "tsHomePage");
            this.tsHomePage.Click += new System.EventHandler(this.tsHomePage_Click);
            // 
            // tsDonate
            // 
            this.tsDonate.Name = "tsDonate";
            resources.ApplyResources(this.tsDonate, "tsDonate");
            this.tsDonate.Click += new System.EventHandler(this.tsDonate_Click);
            // 
            // tsAbout
            // 
            this.tsAbout.Name = "tsAbout";
            resources.ApplyResources(this.tsAbout, "tsAbout");
            this.tsAbout.Click += new System.EventHandler(this.tsAbout_Click);
            // 
            // tsFeedback
            // 
            this.tsFeedback.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSubmitNew});
            this.tsFeedback.Name = "tsFeedback";
            resources.ApplyResources(this.tsFeedback, "tsFeedback");
            // 
            // tsSubmitNew
            // 
            this.tsSubmitNew.Name = "tsSubmitNew";
            resources.ApplyResources(this.tsSubmitNew, "tsSubmitNew");
            this.tsSubmitNew.Click += new System.EventHandler(this.tsSubmitNew_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsStatus
            // 
            this.tsStatus.Name = "tsStatus";
            resources.ApplyResources(this.tsStatus, "tsStatus");
            // 
            // Process1
            // 
            this.Process1.StartInfo.Domain = "";
            this.Process1.StartInfo.LoadUserProfile = false;
            this.Process1.StartInfo.Password = null;
            this.Process1.StartInfo.StandardErrorEncoding = null;
            this.Process1.StartInfo.StandardOutputEncoding = null;
            this.Process1.StartInfo.UserName = "";
            this.Process1.SynchronizingObject = this;
            // 
            // RightMenuTray
            // 
            this.RightMenuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFolderStrip,
            this.toolStripSeparator3,
            this.TopMostStrip,
            this.toolStripSeparator4,
            this.CheckforUpdates,
            this.AboutStrip,
            this.toolStripSeparator5,
            this.ExitStrip});
            this.RightMenuTray.Name = "RightMenuTray";
            resources.ApplyResources(this.RightMenuTray, "RightMenuTray");
            // 
            // OpenFolderStrip
            // 
            this.OpenFolderStrip.Name = "OpenFolderStrip";
            resources.ApplyResources(this.OpenFolderStrip, "OpenFolderStrip");
            this.OpenFolderStrip.Click += new System.EventHandler(this.tsOpenHotfixPath_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TopMostStrip
            // 
            this.TopMostStrip.Name = "TopMostStrip";
            resources.ApplyResources(this.TopMostStrip, "TopMostStrip");
            this.TopMostStrip.Click += new System.EventHandler(this.TopMostStrip_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // CheckforUpdates
            // 
            this.CheckforUpdates.Name = "CheckforUpdates";
            resources.ApplyResources(this.CheckforUpdates, "CheckforUpdates");
            this.CheckforUpdates.Click += new System.EventHandler(this.tsCheckUpdate_Click);
            // 
            // AboutStrip
            // 
            this.AboutStrip.Name = "AboutStrip";
            resources.ApplyResources(this.AboutStrip, "AboutStrip");
            this.AboutStrip.Click += new System.EventHandler(this.tsAbout_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // ExitStrip
            // 
            this.ExitStrip.Name = "ExitStrip";
            resources.ApplyResources(this.ExitStrip, "ExitStrip");
            this.ExitStrip.Click += new System.EventHandler(this.tsClose_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.RightMenuTray;
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick_1);
            // 
            // frmStartUp
            // 
            this.AcceptButton = this.btnInstall;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.pgStatus);
            this.Controls.Add(this.ckAll);
            this.Controls.Add(this.listPatch);
            this.Controls.Add(this.tsMenu);
            this.MainMenuStrip = this.tsMenu;
            this.Name = "frmStartUp";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStartUp_FormClosing);
            this.Load += new System.EventHandler(this.frmStartUp_Load);
            this.Resize += new System.EventHandler(this.frmStartUp_Resize);
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.RightMenuTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listPatch;
        private System.Windows.Forms.ColumnHeader chOrder;
        private System.Windows.Forms.ColumnHeader chKBNumber;
        private System.Windows.Forms.ColumnHeader chImportance;
        private System.Windows.Forms.ColumnHeader chDate;
        private System.Windows.Forms.ColumnHeader chCustom;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.ColumnHeader chTitle;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ProgressBar pgStatus;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.MenuStrip tsMenu;
        private System.Windows.Forms.ToolStripMenuItem tsFile;
        private System.Windows.Forms.ToolStripMenuItem tsOpenHotfixPath;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsClose;
        private System.Windows.Forms.ToolStripMenuItem tsSettings;
        private System.Windows.Forms.ToolStripMenuItem tsAfterInstall;
        private System.Windows.Forms.ToolStripMenuItem tsCheckStatus;
        private System.Windows.Forms.ToolStripMenuItem tsRestart;
        private System.Windows.Forms.ToolStripMenuItem tsShutdown;
        private System.Windows.Forms.ToolStripMenuItem tsNothing;
        private System.Windows.Forms.ToolStripMenuItem tsTraySettings;
        private System.Windows.Forms.ToolStripMenuItem tsMinToTray;
        private System.Windows.Forms.ToolStripMenuItem tsCloseToTray;
        private System.Windows.Forms.ToolStripMenuItem tsTools;
        private System.Windows.Forms.ToolStripMenuItem tsCloseDisplay;
        private System.Windows.Forms.ToolStripMenuItem tsFreeMemory;
        private System.Windows.Forms.ToolStripMenuItem tsHelp;
        private System.Windows.Forms.ToolStripMenuItem tsCheckUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsHomePage;
        private System.Windows.Forms.ToolStripMenuItem tsAbout;
        private System.Windows.Forms.ToolStripMenuItem tsFeedback;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatus;
        private Process Process1;
        private ContextMenuStrip RightMenuTray;
        private ToolStripMenuItem OpenFolderStrip;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem TopMostStrip;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem CheckforUpdates;
        private ToolStripMenuItem AboutStrip;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem ExitStrip;
        private ToolStripMenuItem tsSubmitNew;
        private ToolStripMenuItem tsOfflineImage;
        private int dataCount;
        private System.Threading.Thread InstallPatchThread;
        private System.Threading.Thread onFileDownloadThread;
        private ToolStripMenuItem tsOpenDisplay;
        private ToolStripMenuItem tsStoreDir;
        private ToolStripMenuItem tsCurrentDir;
        private ToolStripMenuItem tsChangeDir;
        private ToolStripMenuItem tsInstall;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsProgram;
        private ToolStripMenuItem tsUpdateChannel;
        private ToolStripMenuItem tsFlash;
        private ToolStripMenuItem tsStable;
        private ToolStripMenuItem tsDonate;
        private ToolStripMenuItem tsServer;
        private ToolStripMenuItem tsWU;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsGlobalSetting;
        private ToolStripMenuItem tsLanguageSelection;
        private ToolStripMenuItem tsLangZhChs;
        private ToolStripMenuItem tsLangZhCht;
        private ToolStripMenuItem tsLangEnUS;
        private NotifyIcon notifyIcon1;
    }
}
