/*
 * Declares a delegate type for handlers taking a sender and DGVCellDrawingEventArgs.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace DGVPrinterHelper
{
    public delegate void CellOwnerDrawEventHandler(object sender, DGVCellDrawingEventArgs e);
}
