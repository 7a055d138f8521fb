/*
 * Checks how fMain picks its history database: making a new file at a chosen path, declining to
 * replace an existing one, and opening another. Each choice must update CMM.histDB, the path label
 * and the registry value. Records queued on bQueue must land in the torqueV210 table of the
 * current file.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using COMMON;
using Microsoft.Win32;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class HistoryFileTests
    {
        public HistoryFileTests() { Ui.Init(); }

        static long Count(string path)
        {
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};Version=3;", path)))
            {
                c.Open();
                // SQLite returns COUNT(*) as a long.
                return (long)new SQLiteCommand("SELECT COUNT(*) FROM torqueV210", c).ExecuteScalar();
            }
        }

        [Fact]
        public void FileMakesANewHistoryFileOrKeepsAnExistingOne()
        {
            fMain main = new fMain(0xFF);
            main.Show();
            string first = CMM.histDB, made = Path.Combine(Ui.Home, "made.db");
            Ui.Answering(() => Ui.Click(main, "tsbFile_Click"), made);
            Assert.Equal(made, CMM.histDB);
            Assert.Equal(made, Ui.Get<Label>(main, "lbPath").Text);
            Assert.Equal(made, Registry.GetValue(@"HKEY_CURRENT_USER\Uploader", "DBFile", null));
            main.bQueue.Add(new xWrenchRec { seqno = 1, dTime = DateTime.Now });
            // Records on bQueue are stored asynchronously, so the count is polled.
            Assert.True(Ui.Until(() => Count(made) == 1));

            // Answering No keeps the existing file and its row.
            Assert.Equal(new[] { "File existed, Delete it?" }, Ui.Answering(() => Ui.Click(main, "tsbFile_Click"), made, DialogResult.No));
            Assert.Equal(1, Count(made));

            Ui.Answering(() => Ui.Click(main, "menuOpen_Click"), first);
            Assert.Equal(first, CMM.histDB);
            Assert.Equal(first, Ui.Get<Label>(main, "lbPath").Text);
            main.Close();
        }
    }
}
