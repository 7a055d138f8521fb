// Stand-in for the event data class of an outside DataGridView printing library that no
// package registry serves; only the delegate in DGVPrinter.cs names it, and nothing raises it.
using System;

namespace DGVPrinterHelper
{
    public class DGVCellDrawingEventArgs : EventArgs
    {
    }
}
