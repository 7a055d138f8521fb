/*
 * Checks the preset window fSetup against the wrench process. It shows the preset read from the
 * device, and on write it sends only the bytes that changed, reported as "variable write @offset:
 * old -> new". For the 0x0101 layout it also covers switching preset and unit and rejecting a
 * target that is not a number.
 */
using System.Linq;
using System.Windows.Forms;
using COMMON;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class SetupTests
    {
        public SetupTests() { Ui.Init(); }

        static string[] Writes(Wrench w)
        {
            return w.Lines.Where(l => l.Contains("write")).ToArray();
        }

        [Fact]
        public void SetupWritesAChangedTargetAndHoldFlagToTheWrench()
        {
            using (Wrench w = new Wrench(46, 46))
            {
                RCVREC dev = w.Dev;
                fSetup s = new fSetup(ref dev);
                s.Show();
                Assert.Equal("m0", Ui.Get<ComboBox>(s, "cbPreset").Text);
                Assert.Equal("Peak", Ui.Get<ComboBox>(s, "cbMode").Text);
                Assert.Equal("N.m", Ui.Get<ComboBox>(s, "cbUnit").Text);
                // The target shows 50.00 for a stored 5000, i.e. in hundredths.
                Assert.Equal("50.00", Ui.Get<TextBox>(s, "tbTarget").Text);
                Assert.Equal("5.0", Ui.Get<TextBox>(s, "tbUpper").Text);
                Ui.Get<TextBox>(s, "tbTarget").Text = "42.50";
                Ui.Get<CheckBox>(s, "chkHold").Checked = true;
                Ui.Click(s, "btnWrite_Click");
                // The hold flag goes from 0 to 1 at offset 34. 42.50 becomes 4250 = 0x109A,
                // replacing 5000 = 0x1388 little-endian at offset 48, and no other bytes are sent.
                Assert.Equal(new[] { "variable write @34: 00 -> 01", "variable write @48: 88 13 -> 9A 10" }, Writes(w));
                s.Close();
            }
        }

        [Fact]
        public void The0101LayoutHoldsPresetsFromOffset80AndANonNumericTargetWritesNothing()
        {
            using (Wrench w = new Wrench(47, 47, 0, "0101"))
            {
                RCVREC dev = w.Dev;
                fSetup s = new fSetup(ref dev);
                s.Show();
                TextBox target = Ui.Get<TextBox>(s, "tbTarget");
                Ui.Get<ComboBox>(s, "cbPreset").SelectedIndex = 1;
                // Preset 1 reads 60.00.
                Assert.Equal("60.00", target.Text);
                Ui.Get<ComboBox>(s, "cbUnit").SelectedIndex = SUNIT.KGCM;
                // Changing the unit converts the shown target to 611.8.
                Assert.Equal("611.8", target.Text);
                target.Text = "abc";
                Assert.Equal(new[] { "Target and limits must be numbers!" }, Ui.Answering(() => Ui.Click(s, "btnWrite_Click")));
                // A rejected write sends nothing.
                Assert.Empty(Writes(w));
                target.Text = "611.8";
                Ui.Click(s, "btnWrite_Click");
                // Only the changed bytes go out: the hold flag at 32, the low target byte at 92,
                // which takes 0x1770 (6000) to 0x17E6 (6118), and byte 95.
                Assert.Equal(new[] { "variable write @32: 00 -> 01", "variable write @92: 70 -> E6", "variable write @95: 00 -> 03" }, Writes(w));
                s.Close();
            }
        }
    }
}
