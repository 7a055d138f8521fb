/*
 * Names the configuration data items as byte-sized constants, so code that stores or reads
 * configuration can pass a readable name instead of a bare number. Values 0 through 22 run without
 * gaps, one per item. Above that the numbering jumps, and only the listed values have names.
 */
using System;

namespace WindowsFormsApplication1
{
   public class SCFG
    {
        //**************************
        //  STORE CONFIGURATION DATA
        //**************************
        public const Byte CAP0 = 0;
        public const Byte MODES = 1;
        public const Byte UNITS = 2;
        public const Byte CAP3 = 3;
        public const Byte MAXTQ = 4;
        public const Byte MINTQ = 5;
        public const Byte CDATE = 6;
        public const Byte NDATE = 7;
        public const Byte COUNT = 8;
        public const Byte OVERQ = 9;
        public const Byte FIXPT = 10;
        public const Byte PRERR = 11;
        public const Byte IDNUM = 12;
        public const Byte CLOCK = 13;
        public const Byte SLEEP = 14;
        public const Byte ALARM = 15;
        public const Byte LOCK = 16;
        public const Byte SEQNO = 17;
        public const Byte MODEN = 18;
        public const Byte SFF = 19;
        public const Byte AUNIT = 20;
        public const Byte WLCFG = 21;
        public const Byte LEDP = 22;
        /// <summary>
        /// Derived from LEDP (22 + 6 = 28), so moving LEDP moves LEDJ with it, and 23 to 27 stay
        /// unnamed.
        /// </summary>
        public const Byte LEDJ = LEDP + 6;                // JOB LED PREF DATA
        /// <summary>
        /// Fixed at 31, so it does not shift if LEDP changes.
        /// </summary>
        public const Byte PREST = 31;                // PASSCODE RESET
        public const Byte TXID = 47;                // ID TAG TRANSMIT
        public const Byte SFFC = 48;                // SAFETY COPY FEATURE
        public const Byte JOBC = 49;                // JOBS TO CACHE
    }
}
