/*
 * Small helpers used across the program: building a SELECT statement, drawing random numbers,
 * decoding Base64 text as UTF-8, running a hidden process and waiting for its exit code, a
 * periodic garbage collection loop, and emptying a folder. The only state is the instance's
 * Random; the two static methods stand alone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace updater.MainLib
{
    public class CommonLibrary
    {
        /// <summary>
        /// One generator per instance, so successive calls draw from one sequence instead of
        /// reseeding each time.
        /// </summary>
        private readonly Random random = new Random();

        public string SelectDatabase(string table, string columns, string where, int limit, int offset)
        {
            string sql = string.Format("SELECT {0} FROM {1}", columns, table);
            // An empty where adds no clause, so ("system", "*", "", 0, 0) gives SELECT * FROM
            // system.
            if (where != "") { sql += " WHERE " + where; }
            return sql;
        }

        public int Randomize(int min, int max)
        {
            // max is exclusive: Randomize(1, 6) returns 1 to 5.
            return random.Next(min, max);
        }

        public string Base64DecodeString(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }

        public int GetProcessReturn(string fileName, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public static void ClearMemory()
        {
            // Never returns, so it occupies whatever thread calls it, collecting once a minute.
            while (true)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Thread.Sleep(60 * 1000);
            }
        }

        public static void CleanUpFolder(string path)
        {
            DirectoryInfo folder = new DirectoryInfo(path);
            // A missing folder is left alone, and the folder itself is kept after its contents are
            // deleted.
            if (!folder.Exists) { return; }
            foreach (FileInfo file in folder.GetFiles()) { file.Delete(); }
            foreach (DirectoryInfo sub in folder.GetDirectories()) { sub.Delete(true); }
        }
    }
}
