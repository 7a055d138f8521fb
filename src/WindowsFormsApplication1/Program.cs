using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    static class Program
    {
        /// <summary>
        /// The first argument is the tool button mask that fMain keeps; with none, all buttons show.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            int mask = args.Length > 0 ? Convert.ToInt32(args[0]) : 0xFF;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new fMain(mask));
        }
    }
}
