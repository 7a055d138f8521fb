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
            Ui.Call(new fConfig(null), "genEncFW", txt, (byte)0x10);
            using (Wrench w = new Wrench(50 + mcu, 50 + mcu, mcu, "0100", flash))
            {
                RCVREC dev = w.Dev;
                fFWupg f = new fFWupg(ref dev);
                f.Show();
                // What upgradeFirmware does once its file dialog has given the .fw file.
                byte[] ret = URTR.runCmdEx(new byte[] { 0xA5, 0x06, 0x81, 0xFF, 0x00, 0x00 }, ref dev);
                Assert.Equal(mcu == 0, ret != null && ret[2] == 0x81);
                string fw = Path.ChangeExtension(txt, "fw");
                Assert.Equal(new[] { "Upgrade finished! Please turn on device." },
                    Ui.Answering(() => Ui.Call(f, mcu == (int)INTER_CPU.MSP430 ? "fw430Upg" : "upgradeStmF429FW", fw, dev.portName)));
                w.WaitFor("upgrade finished");
                Assert.Equal(File.ReadAllText(txt), File.ReadAllText(flash));
                f.Close();
            }
        }
    }
}
