/*
 * Checks fMain's start-up scan of serial ports. Wrench processes must appear in clbPorts as
 * "ID:n(port)" with their MCU type and have their clock set. FakePort replies with a bad CRC or a
 * nonzero status are left out, and a valid reply split in two is still listed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using COMMON;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class ScanTests
    {
        public ScanTests() { Ui.Init(); }

        [Fact]
        public void ScanListsEachAnsweringWrenchAndSetsItsClock()
        {
            using (Wrench a = new Wrench(21, 21, 1))
            using (Wrench b = new Wrench(22, 22, 0))
            {
                fMain main = new fMain(0xFF);
                main.Show();
                var items = Ui.Get<CheckedListBox>(main, "clbPorts").Items.Cast<string>().ToList();
                // Each entry shows the device id and the port.
                Assert.Contains("ID:21(/dev/ttyUSB21)", items);
                Assert.Contains("ID:22(/dev/ttyUSB22)", items);
                Assert.Equal((int)INTER_CPU.STM32F429, main.myDevs.Single(d => d.id == 21).pMCU);
                Assert.Equal((int)INTER_CPU.MSP430, main.myDevs.Single(d => d.id == 22).pMCU);
                // The wrench prints the time it was given, which must be within one minute of now.
                DateTime clock = DateTime.Parse(a.WaitFor("clock set: ").Substring("clock set: ".Length));
                Assert.True(Math.Abs((clock - DateTime.Now).TotalMinutes) < 1, clock.ToString());
                main.Close();
            }
        }

        static byte[] Reply(byte status, bool goodCrc)
        {
            // A 15-byte DISCOVERY reply with the status in byte 3 and 25, the id the listing
            // shows, in byte 5; calcCRC covers the first 13 bytes.
            byte[] r = { CMD.START, 15, CMD.DISCOVERY, status, 0, 25, 0, 1, 0, 1, 0, 0, 0, 0, 0 };
            URTR.calcCRC(r, 0, 13, true);
            // Flipping every bit of byte 13 spoils the CRC.
            if (!goodCrc) r[13] ^= 0xFF;
            return r;
        }

        [Fact]
        public void RepliesWithABadCrcOrAnErrorStatusAreNotListed()
        {
            // Port 23 gets a bad CRC and port 24 status 1; other commands get no answer.
            using (new FakePort(23, req => req[2] == CMD.DISCOVERY ? new[] { Reply(0, false) } : new byte[0][]))
            using (new FakePort(24, req => req[2] == CMD.DISCOVERY ? new[] { Reply(1, true) } : new byte[0][]))
            {
                fMain main = new fMain(0xFF);
                main.Show();
                Assert.Empty(main.myDevs);
                Assert.True(Ui.Get<Label>(main, "lblDeviceNotFound").Visible);
                main.Close();
            }
        }

        [Fact]
        public void AReplyThatComesInPiecesIsListed()
        {
            byte[] r = Reply(0, true);
            // The reply is cut after 6 bytes, and FakePort sends the two parts 200 ms apart.
            using (new FakePort(26, req => req[2] == CMD.DISCOVERY ? new[] { r.Take(6).ToArray(), r.Skip(6).ToArray() } : new byte[0][]))
            {
                fMain main = new fMain(0xFF);
                main.Show();
                Assert.Contains("ID:25(/dev/ttyUSB26)", Ui.Get<CheckedListBox>(main, "clbPorts").Items.Cast<string>());
                main.Close();
            }
        }
    }
}
