/*
 * Checks fMain's start-up. With the Uploader registry key removed, it must make a history
 * database, fill appInfo and leave torqueV210 empty, and the next start must reopen the same path.
 * The constructor's mask decides which toolbar buttons show, and a history file that cannot be
 * created closes the window.
 */
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using COMMON;
using Microsoft.Win32;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class StartTests
    {
        public StartTests() { Ui.Init(); }

        [Fact]
        public void StartMakesTheHistoryFileAndTheNextStartReopensIt()
        {
            // Removes the saved settings so the window must create its history file; false lets
            // the key be absent.
            Registry.CurrentUser.DeleteSubKeyTree("Uploader", false);
            fMain main = new fMain(0xFF);
            main.Show();
            string path = CMM.histDB;
            Assert.Equal("Torque Tool V2.10", main.Text);
            Assert.True(File.Exists(path));
            Assert.Equal(path, Ui.Get<Label>(main, "lbPath").Text);
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};Version=3;", path)))
            {
                c.Open();
                using (SQLiteDataReader r = new SQLiteCommand("SELECT appName, appVer, appBuild, dbVer FROM appInfo", c).ExecuteReader())
                {
                    Assert.True(r.Read());
                    // SQLite integer columns come back as long, hence 210L and 50L.
                    Assert.Equal(new object[] { "Uploader", 210L, 50L, 210L }, new object[] { r[0], r[1], r[2], r[3] });
                }
                Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM torqueV210", c).ExecuteScalar());
            }
            main.Close();

            // A second window finds the path saved by the first.
            fMain again = new fMain(0xFF);
            again.Show();
            Assert.Equal(path, CMM.histDB);
            again.Close();
        }

        [Fact]
        public void TheButtonMaskKeepsOnlyItsButtons()
        {
            // Mask 8 leaves the first four buttons shown and hides the four checked after them.
            fMain main = new fMain(8);
            main.Show();
            foreach (string b in new[] { "tsbScan", "tsbFile", "tsbUpload", "tsbConfig" })
                Assert.True(Ui.Get<ToolStripButton>(main, b).Visible, b);
            foreach (string b in new[] { "tsbChart", "tsbSetup", "tsbADCCAL", "tsbFWUpg" })
                Assert.False(Ui.Get<ToolStripButton>(main, b).Visible, b);
            main.Close();
        }

        [Fact]
        public void AHistoryFileThatCannotBeMadeClosesTheWindow()
        {
            Registry.CurrentUser.DeleteSubKeyTree("Uploader", false);
            // A folder where the new history file would go.
            string dir = Path.Combine(Ui.Home, "dwrench.db");
            // Names already taken by files are skipped, so the directory gets a name no file uses.
            for (int n = 1; File.Exists(dir); n++)
                dir = Path.Combine(Ui.Home, "dwrench" + n + ".db");
            Directory.CreateDirectory(dir);
            try
            {
                fMain main = new fMain(0xFF);
                main.Show();
                // The window disposes itself within 3 s when it cannot create the file.
                Assert.True(Ui.Until(() => main.IsDisposed, 3000));
            }
            finally
            {
                // The directory is removed even on failure, so later tests can create files at
                // that name.
                Directory.Delete(dir);
            }
        }
    }
}
