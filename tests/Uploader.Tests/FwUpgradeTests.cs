/*
 * Checks the firmware upgrade window fFWupg end to end for both MCU types. A TI-TXT file goes
 * through fConfig's fwgen button to a .fw file, the wrench process receives it and writes what it
 * flashed to a text file, and that file must equal the input. Other cases use a FakePort boot
 * loader that refuses the block and expect one error message within 20 seconds. A window with no
 * device must show no message at all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            Ui.Answering(() => Ui.Click(cfg, "btnFWGEN_Click"), txt);
            // The wrench's flash argument names the file where it records the flashed image.
            using (Wrench w = new Wrench(50 + mcu, 50 + mcu, mcu, "0100", flash))
            {
                RCVREC dev = w.Dev;
                fFWupg f = new fFWupg(ref dev);
                f.Show();
                Assert.Equal(new[] { "Upgrade finished! Please turn on device." },
                    Ui.Answering(() => Ui.Click(f, "btnUpgFW_Click"), Path.ChangeExtension(txt, "fw")));
                w.WaitFor("upgrade finished");
                // The flashed image, written back as text, matches the input character for
                // character.
                Assert.Equal(File.ReadAllText(txt), File.ReadAllText(flash));
                f.Close();
            }
        }

        // One block, as the boot loader takes it.
        static string OneBlock()
        {
            string fw = Path.Combine(Ui.Home, "one.fw");
            // One frame in .fw layout: lead byte A8, length 0004 little-endian, four payload
            // bytes, then two CRC bytes.
            File.WriteAllText(fw, "A8040001020304ABCD\n");
            return fw;
        }

        // A bare port whose boot loader answers each block with the reply's pieces ("|" between
        // them); an MSP430 also answers the upgrade command first, as the wrench does.
        [Theory]
        [InlineData(0, "80 00 00 3A 01")]
        [InlineData(1, "80 00 00 3A 01")]
        [InlineData(1, "3B|01")]
        public void BlocksTheBootLoaderRefusesEndTheUpgradeWithAnError(int mcu, string reply)
        {
            // "|" separates the writes; each piece's space-separated hex becomes bytes.
            byte[][] pieces = reply.Split('|').Select(p => p.Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray()).ToArray();
            Func<byte[], byte[][]> bootLoader = req =>
            {
                // A framed command carries its own length in byte 1; anything else is taken as a
                // firmware block and answered with the pieces.
                if (req.Length != req[1]) return pieces;
                if (mcu != 0) return new byte[0][];
                RCVREC none = null;
                // Only the MSP430 case (mcu 0) answers the upgrade command, with an encrypted
                // ENGINEER reply under key 60.
                return new[] { URTR.encCmd(new byte[] { 0, 7, CMD.ENGINEER, 0, 0xFF, 0, 0 }, XXTEA.rotKey(60), ref none) };
            };
            using (new FakePort(60 + mcu, bootLoader))
            {
                RCVREC dev = new RCVREC { portName = "/dev/ttyUSB" + (60 + mcu), baud = 115200, id = 60, rotKey = 60, pMCU = mcu };
                fFWupg f = new fFWupg(ref dev);
                f.Show();
                Stopwatch time = Stopwatch.StartNew();
                Assert.Equal(new[] { "Unknown Error!" }, Ui.Answering(() => Ui.Click(f, "btnUpgFW_Click"), OneBlock()));
                // The refusal must end the upgrade within 20 s rather than after long retries.
                Assert.True(time.Elapsed.TotalSeconds < 20, time.Elapsed.ToString());
                f.Close();
            }
        }

        [Fact]
        public void UpgradeWithoutADeviceAsksForNothing()
        {
            RCVREC none = null;
            fFWupg f = new fFWupg(ref none);
            f.Show();
            // With a null device no message box is shown.
            Assert.Empty(Ui.Answering(() => Ui.Click(f, "btnUpgFW_Click"), OneBlock()));
            f.Close();
        }
    }
}
