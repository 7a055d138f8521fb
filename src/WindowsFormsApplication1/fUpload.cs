using System.Collections.Concurrent;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    public class fUpload : Form
    {
        public fUpload(ref RCVREC rDev, ref BlockingCollection<xWrenchRec> queue)
        {
        }
    }
}
