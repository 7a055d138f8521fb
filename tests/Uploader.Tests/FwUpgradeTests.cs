using System.IO;
using COMMON;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class FwUpgradeTests
    {
        public FwUpgradeTests() { Ui.Init(); }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void UpgradeFlashesTheFirmwareThatFwgenWasGiven(int mcu)
        {
            string txt = Path.Combine(Ui.Home, "fw" + mcu + ".txt"), flash = Path.Combine(Ui.Home, "flash" + mcu + ".txt");
            File.WriteAllText(txt, "@4400\n31 40 00 44 B2 40 80 5A 5C 01 3F 40 00 00 0F 93\n"
                + "08 24 92 42 00 02 20 01 2F 83 9F 4F 06 46 00 02\n3E 40 00 00 0F 93\n@FFFE\n00 44\nq\n");
            fConfig cfg = new fConfig(null);
            Ui.Answering(() => Ui.Click(cfg, "btnFWUPG_Click"), txt);
            using (Wrench w = new Wrench(50 + mcu, 50 + mcu, mcu, "0100", flash))
            {
                RCVREC dev = w.Dev;
                fFWupg f = new fFWupg(ref dev);
                f.Show();
                Assert.Equal(new[] { "Upgrade finished! Please turn on device." },
                    Ui.Answering(() => Ui.Click(f, "btnUpgFW_Click"), Path.ChangeExtension(txt, "fw")));
                w.WaitFor("upgrade finished");
                Assert.Equal(File.ReadAllText(txt), File.ReadAllText(flash));
                f.Close();
            }
        }
    }
}
