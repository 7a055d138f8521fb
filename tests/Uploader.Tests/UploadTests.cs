/*
 * These tests drive the upload and chart forms end to end, using a simulated wrench, a fake serial
 * port and the shared duplicate check. The wrench tests open fMain on a Wrench simulator and take
 * the device entry and the shared record queue from it. They pass both by reference into fUpload
 * or fChart, then check the grid, the queue or the history database through Rows. xUnit creates a
 * new instance for each test, so the constructor runs Ui.Init before every test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using COMMON;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class UploadTests
    {
        public UploadTests() { Ui.Init(); }

        /// <summary>
        /// Reads every row stored for one wrench id from torqueV210 in the database named by
        /// CMM.histDB, ordered by seqno. Each row is a raw object array in the SELECT's column
        /// order, and a new connection is opened on each call.
        /// </summary>
        static List<object[]> Rows(int id)
        {
            List<object[]> rows = new List<object[]>();
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};Version=3;", CMM.histDB)))
            {
                c.Open();
                SQLiteCommand cmd = new SQLiteCommand("SELECT seqno, rtype, unit, mode, fixP, torque1, torque2, uplimit, downlimit FROM torqueV210 WHERE rID = @id ORDER BY seqno", c);
                cmd.Parameters.AddWithValue("@id", id);
                using (SQLiteDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        object[] v = new object[r.FieldCount];
                        r.GetValues(v);
                        rows.Add(v);
                    }
                }
            }
            return rows;
        }

        [Fact]
        public void UploadShowsTheWrenchRecordsAndWritesThemToTheHistoryFileOnce()
        {
            using (Wrench w = new Wrench(31, 31))
            {
                // Three records are queued on the simulator before fMain opens; the third differs
                // in its fields from the first two.
                w.Send("0 0 2 5000 5012 50 50");
                w.Send("0 0 2 5000 5103 50 50");
                w.Send("0 2 2 5000 4890 60 40");
                fMain main = new fMain(0xFF);
                main.Show();
                RCVREC dev = main.myDevs.Single(d => d.id == 31);
                BlockingCollection<xWrenchRec> queue = main.bQueue;
                fUpload up = new fUpload(ref dev, ref queue);
                up.Show();
                DataGridView grid = Ui.Get<DataGridView>(up, "dgvRec");
                Assert.True(Ui.Until(() => grid.Rows.Count == 3));
                // Skip(1) drops the grid's first column, so the rest line up with the expected
                // values of the third record.
                Assert.Equal(new object[] { 3, "Peak", "ft.lb", "50.00", "48.90", "6.0", "4.0" }, grid.Rows[2].Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value).ToArray());
                w.Send("resend");
                // After the resend, the database must still hold exactly three rows and the grid
                // three lines, so resent records are neither stored nor shown twice.
                Assert.True(Ui.Until(() => Rows(31).Count == 3));
                // The condition is never true, so this call serves only as a pause before the grid
                // count is checked again.
                Ui.Until(() => false, 1000);
                Assert.Equal(3, grid.Rows.Count);
                up.Close();
                w.WaitFor("control 0x08: 3 record(s) sent");
                List<object[]> rows = Rows(31);
                Assert.Equal(3, rows.Count);
                // SQLite returns integers as long, and doubles are rounded to two places so float
                // noise does not break the comparison.
                Assert.Equal(new object[] { 3L, (long)CMM.REC_TORQUE, 2L, 0L, 2L, 50.0, 48.9, 6.0, 4.0 }, rows[2].Select(v => v is double ? Math.Round((double)v, 2) : v).ToArray());
                main.Close();
            }
        }

        [Fact]
        public void ChartQueuesAndDrawsARecordMadeWhileItIsOpen()
        {
            using (Wrench w = new Wrench(32, 32))
            {
                fMain main = new fMain(0xFF);
                main.Show();
                RCVREC dev = main.myDevs.Single(d => d.id == 32);
                BlockingCollection<xWrenchRec> queue = main.bQueue;
                fChart chart = new fChart(ref dev, ref queue);
                chart.Show();
                // The record is sent only after the simulator reports streaming, so it arrives
                // while the chart is open.
                w.WaitFor("new records follow");
                w.Send("0 0 2 5000 5150 50 50");
                // The record must reach both the chart's private points list and the history
                // database.
                Assert.True(Ui.Until(() => Ui.Get<List<xWrenchRec>>(chart, "points").Count == 1));
                Assert.True(Ui.Until(() => Rows(32).Count == 1));
                chart.Close();
                w.WaitFor("control 0x00");
                main.Close();
            }
        }

        /// <summary>
        /// Builds one 24-byte frame with the time little-endian in bytes 6 to 9. Only the low byte
        /// of seq is kept, so seq 257 would go out as 1. calcCRC runs over the first 22 bytes.
        /// </summary>
        static byte[] Record(int seq, uint time = 0)
        {
            byte[] p = { CMD.START, 24, CMD.DRAIN_UPLOAD, 0, 33, 0, (byte)time, (byte)(time >> 8), (byte)(time >> 16), (byte)(time >> 24), (byte)seq, 0, 0, 2, 0x94, 0x13, 0x88, 0x13, 50, 50, 0x94, 0x13, 0, 0 };
            URTR.calcCRC(p, 0, 22, true);
            return p;
        }

        [Fact]
        public void RecordsWithABadCrcOrSeqnoZeroAreDroppedAndARecordSplitOverTwoReadsIsTaken()
        {
            byte[] bad = Record(1), split = Record(3);
            // Flipping one bit after calcCRC ran leaves the seqno-1 frame with a check that no
            // longer matches.
            bad[14] ^= 1;
            // 30 February 2026, 10:00: a clock that is no date gives the PC's time.
            byte[] feb30 = Record(4, 10 << 12 | 30 << 17 | 2 << 22 | 26 << 26);
            // Requests whose third byte is CMD.CONTROL get six reads, with frame 3 split into 10
            // and 14 bytes; other requests get nothing.
            using (new FakePort(33, req => req[2] == CMD.CONTROL ? new[] { bad, Record(0), Record(2), split.Take(10).ToArray(), split.Skip(10).ToArray(), feb30 } : new byte[0][]))
            {
                BlockingCollection<xWrenchRec> queue = new BlockingCollection<xWrenchRec>();
                RCVREC dev = new RCVREC { portName = "/dev/ttyUSB33", baud = 115200, id = 33 };
                fUpload up = new fUpload(ref dev, ref queue);
                up.Show();
                Assert.True(Ui.Until(() => queue.Count == 3));
                Ui.Until(() => false, 500);
                // Frame 1 (bad check) and seqno 0 are gone, and frame 3 was rebuilt from its two
                // reads.
                Assert.Equal(new[] { 2, 3, 4 }, queue.Select(r => r.seqno).ToArray());
                Assert.Equal(50.12f, queue.First().mTorque);
                Assert.True(Math.Abs((queue.Last().dTime - DateTime.Now).TotalMinutes) < 1);
                up.Close();
            }
        }

        [Fact]
        public void ARecordSeenAgainWithinThirtySecondsIsADuplicateAfterMoreThan300Records()
        {
            for (int seq = 1; seq <= 150; seq++)
                Assert.False(URTR.duplicated(new xWrenchRec { wID = 900, seqno = seq }));
            // Separates the first 150 entries in time from the next batch by over a second.
            Thread.Sleep(1100);
            // The 301st record prunes only the records whose 30 s have passed.
            for (int seq = 151; seq <= 301; seq++)
                Assert.False(URTR.duplicated(new xWrenchRec { wID = 900, seqno = seq }));
            // Seqno 1 is less than 30 s old, so it is still held and counts as a duplicate after
            // 301 entries.
            Assert.True(URTR.duplicated(new xWrenchRec { wID = 900, seqno = 1 }));
        }
    }
}
