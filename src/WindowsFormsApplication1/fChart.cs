using System.Collections.Concurrent;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    public class fChart : Form
    {
        public fChart(ref RCVREC rDev, ref BlockingCollection<xWrenchRec> queue)
        {
        }
    }
}
