using System;
using System.Windows.Forms;
using COMMON;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class CalTests
    {
        public CalTests() { Ui.Init(); }

        static fADC Open(Wrench w, int zeroCount)
        {
            RCVREC dev = w.Dev;
            fADC f = new fADC(ref dev);
            f.Show();
            w.Send("adc " + zeroCount);
            Ui.Click(f, "btnRead_Click");
            Assert.Equal("ADC: " + zeroCount, Ui.Get<Label>(f, "lblCount").Text);
            Ui.Click(f, "btnZero_Click");
            return f;
        }

        [Fact]
        public void CalibrationWritesK0AndK1ToTheFixedArea()
        {
            using (Wrench w = new Wrench(48, 48))
            {
                fADC f = Open(w, 1000);
                w.Send("adc 21000");
                Ui.Click(f, "btnRead_Click");
                Ui.Get<TextBox>(f, "tbRef").Text = "50.00";
                Ui.Click(f, "btnCal_Click");
                byte[] k = fConfig.accParam(w.Dev, 0, 32, 12, null);
                Assert.Equal(1000, BitConverter.ToInt32(k, 0));
                Assert.Equal(5000u * 65536 / 20000, BitConverter.ToUInt32(k, 8));
                f.Close();
            }
        }

        [Fact]
        public void CalibrationRefusesANonNumericReferenceAndACountEqualToTheZero()
        {
            using (Wrench w = new Wrench(49, 49))
            {
                fADC f = Open(w, 1000);
                Ui.Get<TextBox>(f, "tbRef").Text = "ten";
                Assert.Equal(new[] { "The reference torque must be a number!" }, Ui.Answering(() => Ui.Click(f, "btnCal_Click")));
                Ui.Get<TextBox>(f, "tbRef").Text = "50";
                Assert.Equal(new[] { "The count under load equals the zero count!" }, Ui.Answering(() => Ui.Click(f, "btnCal_Click")));
                Assert.Equal(0u, BitConverter.ToUInt32(fConfig.accParam(w.Dev, 0, 40, 4, null), 0));
                f.Close();
            }
        }
    }
}
