/*
 * Defines the SMODE enum, whose six members take int values 0 to 5 in declared order.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.Serialization.Formatters.Binary;

using COMMON;

namespace COMMON
{
    public enum SMODE : int { PEAK = 0, TRACK, fPEAK, ANGLE, oSTEP, QC };
}
