/*
 * Unit tests for CommonLibrary and PatchModify against the shipped patch database and scratch temp
 * folders.
 */
using System;
using System.Data.SQLite;
using System.IO;
using updater.MainLib;
using Xunit;

namespace updater.Tests
{
    public class MainLibTests
    {
        readonly CommonLibrary library = new CommonLibrary();

        [Fact]
        public void SelectDatabaseReadsTheShippedDatabaseAsFrmLoadingAndInstallPatchDo()
        {
            using (SQLiteConnection db = new SQLiteConnection(new GlobalParams().Dataconstr))
            {
                db.Open();
                // An empty where gives SELECT * FROM system; columns are checked by index, e.g.
                // kbnumber second and ie ninth.
                SQLiteDataReader all = new SQLiteCommand(library.SelectDatabase("system", "*", "", 0, 0), db).ExecuteReader();
                Assert.True(all.Read());
                Assert.Equal(new[] { "kbnumber", "custom", "size", "ie" }, new[] { all.GetName(1), all.GetName(4), all.GetName(5), all.GetName(8) });
                // SelectDatabase only builds the text; the @kbnumber parameter is filled on the
                // command below.
                SQLiteCommand one = new SQLiteCommand(library.SelectDatabase("system", "custom, downlink", "kbnumber = @kbnumber", 0, 0), db);
                one.Parameters.AddWithValue("@kbnumber", "2929961");
                SQLiteDataReader row = one.ExecuteReader();
                Assert.True(row.Read());
                Assert.Equal(1, Convert.ToInt32(row.GetValue(0)));
                // downlink is stored Base64 encoded and decodes as UTF-8 to a link with no scheme.
                Assert.Equal("download.patchsite.example/hotfix/KB2929961.exe", library.Base64DecodeString(row.GetValue(1).ToString()));
                // kbnumber 2929961 must match exactly one row.
                Assert.False(row.Read());
            }
        }

        [Fact]
        public void CleanUpFolderEmptiesTheFolderAndKeepsIt()
        {
            // Creates <random>/update and takes its parent, so the folder holds a subfolder with a
            // file as well as a file of its own.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "update")).Parent.FullName;
            File.WriteAllText(Path.Combine(folder, "update", "update.inf"), "");
            File.WriteAllText(Path.Combine(folder, "KB1.exe"), "");
            CommonLibrary.CleanUpFolder(folder + Path.DirectorySeparatorChar);
            Assert.Empty(Directory.GetFileSystemEntries(folder));
            // A missing folder returns without error.
            CommonLibrary.CleanUpFolder(Path.Combine(folder, "missing"));
        }

        [Fact]
        public void PatchModifyXPDropsTheEmbeddedPrerequisiteOfTheUpdateInfBesideUpdateExe()
        {
            string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(temp + "update");
            File.WriteAllText(temp + "update/update.inf", "KB=1\r\ncondition=CompositeOp,OrOp,Prereq.XPInstallEmbedded.Section\r\n");
            // The path is joined with a backslash; XP converts it to the local separator before
            // looking for update.inf.
            PatchModify.XP(string.Format("{0}{1}{2}", temp, @"update\", "update.exe"));
            // Only the prerequisite text goes; its line ending stays, leaving two CRLFs.
            Assert.Equal("KB=1\r\n\r\n", File.ReadAllText(temp + "update/update.inf"));
        }
    }
}
