/*
 * Extends the upload screen so that the wrench keeps sending each new record while the screen is
 * open, and plots every record's measured torque. The base class hands each record to showRecord
 * on the UI thread, where the record joins points and triggers a repaint. The paint handler takes
 * the target and limit lines from the newest record only.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The upload screen's record path with ALWAYS, so each record the wrench makes while the
    /// screen is open arrives at once; its measured torque is drawn against target and limits.
    /// </summary>
    public class fChart : fUpload
    {
        private List<xWrenchRec> points = new List<xWrenchRec>();
        private Panel pnChart = new Panel();

        public fChart(ref RCVREC rDev, ref BlockingCollection<xWrenchRec> queue) : base(ref rDev, ref queue)
        {
            // This is set in the constructor, before Load, where the base sends it to the wrench.
            // Because ALWAYS is set, closing the screen sends a stop control.
            drain.chanCTRL = DRAIN.ALWAYS | DRAIN.UPLOAD;
            Text = "Chart";
            pnChart.Dock = DockStyle.Top;
            pnChart.Height = 360;
            pnChart.BackColor = Color.White;
            pnChart.Paint += new PaintEventHandler(pnChart_Paint);
            gbRoot.Controls.Add(pnChart);
        }

        protected override void showRecord(xWrenchRec r)
        {
            base.showRecord(r);
            points.Add(r);
            pnChart.Invalidate();
        }

        private void pnChart_Paint(object sender, PaintEventArgs e)
        {
            if (points.Count == 0) return;
            xWrenchRec last = points[points.Count - 1];
            TORKRANGE tr = new TORKRANGE();
            tr.hi = last.tTorque * (1 + last.upTol / 100);
            tr.lo = last.tTorque * (1 - last.downTol / 100);
            // The scale tops out at 1.2 times the larger of the upper limit and the highest
            // measured torque. With 55 and 50 the top is 66, so the upper line sits h/6 below the
            // top edge.
            double max = Math.Max(tr.hi, points.Max(p => p.mTorque)) * 1.2;
            int w = pnChart.ClientSize.Width, h = pnChart.ClientSize.Height;
            Func<double, float> y = v => (float)(h - v / max * h);
            Graphics g = e.Graphics;
            g.DrawLine(Pens.Green, 0, y(last.tTorque), w, y(last.tTorque));
            g.DrawLine(Pens.Red, 0, y(tr.hi), w, y(tr.hi));
            g.DrawLine(Pens.Red, 0, y(tr.lo), w, y(tr.lo));
            for (int i = 0; i < points.Count; i++)
            {
                float x = (i + 1) * w / (float)(points.Count + 1);
                g.FillEllipse(Brushes.Blue, x - 5, y(points[i].mTorque) - 5, 10, 10);
            }
        }
    }
}
