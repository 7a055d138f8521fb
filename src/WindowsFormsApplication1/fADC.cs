using System.Collections.Concurrent;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    public class fADC : Form
    {
        public fADC(ref RCVREC rDev)
        {
        }
    }
}
