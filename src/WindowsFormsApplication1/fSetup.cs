using System.Collections.Concurrent;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    public class fSetup : Form
    {
        public fSetup(ref RCVREC rDev)
        {
        }
    }
}
