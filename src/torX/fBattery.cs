using System.Windows.Forms;
using COMMON;

namespace torX
{
    public class fBattery : Form
    {
        public fBattery(ref RCVREC rDev)
        {
        }
    }
}
