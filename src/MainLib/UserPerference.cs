/*
 * Each property reads or writes one value under the current user's key through Read and Write, so
 * every get goes back to the registry and nothing is cached. Enum settings are stored as integers
 * and cast back on read; a missing key or value yields 0, the first member of each enum, and the
 * store folder defaults to a Hotfix folder beside the executable.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace updater.MainLib
{
    // The user's preferences, kept in the registry under HKCU\Software\updater.
    public class UserPerference
    {
        public enum InstallAfterMethod { Nothing, CheckStatus, RestartComputer, Shutdown }
        public enum UpdateChannel { Stable, Flash }
        public enum isTopMost { No, Yes }
        public enum DisplayStatus { Close, Open }

        public class TrayPerference
        {
            public enum MinToTray { No, Yes }
            public enum CloseToTray { No, Yes }
        }

        private const string KeyPath = @"Software\updater";

        /// <summary>
        /// Opens the key read-only and never creates it, so reading before any write returns the
        /// default.
        /// </summary>
        private static object Read(string name, object defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or makes it, so the first write of any setting creates it.
        /// </summary>
        private static void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }

        public TrayPerference.MinToTray MinToTray
        {
            // Convert.ToInt32 turns the boxed value from the registry or the default into an int;
            // an integer that names no member still casts without error.
            get { return (TrayPerference.MinToTray)Convert.ToInt32(Read("MinToTray", 0)); }
            set { Write("MinToTray", (int)value); }
        }

        public TrayPerference.CloseToTray CloseToTray
        {
            get { return (TrayPerference.CloseToTray)Convert.ToInt32(Read("CloseToTray", 0)); }
            set { Write("CloseToTray", (int)value); }
        }

        public isTopMost TopMost
        {
            get { return (isTopMost)Convert.ToInt32(Read("TopMost", 0)); }
            set { Write("TopMost", (int)value); }
        }

        public DisplayStatus Display
        {
            get { return (DisplayStatus)Convert.ToInt32(Read("Display", 0)); }
            set { Write("Display", (int)value); }
        }

        public InstallAfterMethod InstallAfter
        {
            get { return (InstallAfterMethod)Convert.ToInt32(Read("InstallAfter", 0)); }
            set { Write("InstallAfter", (int)value); }
        }

        public UpdateChannel UpdateChannelSwitch
        {
            get { return (UpdateChannel)Convert.ToInt32(Read("UpdateChannel", 0)); }
            set { Write("UpdateChannel", (int)value); }
        }

        public string HotFixStoreDir
        {
            // The default ends with a separator, e.g. <base>\Hotfix\, so callers can append file
            // names directly.
            get { return (string)Read("HotFixStoreDir", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hotfix") + Path.DirectorySeparatorChar); }
            set { Write("HotFixStoreDir", value); }
        }
    }
}
