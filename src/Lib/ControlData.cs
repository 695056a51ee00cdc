/*
 * Defines the short text orders the program sends as constants, with no state or methods. Lock and
 * interlock orders come in high/low pairs and general orders in on/off pairs, each pair covering
 * indexes 0 to 5 through the digit at the end of the string. Separate sync orders have no index.
 */
using ControlModule.Properties;
using System.Net.Sockets;
using System.Windows;

namespace ControlModule.Lib
{
    /// <summary>
    /// Contens all control and cycle orders
    /// </summary>
    class ControlData
    {
        #region Basic Control Data
        //Ordering Variables
        #region Lock & Interlocks orders
        internal const string High0 = "h0";
        internal const string Low0 = "l0";
        internal const string High1 = "h1";
        internal const string Low1 = "l1";
        internal const string High2 = "h2";
        internal const string Low2 = "l2";
        internal const string High3 = "h3";
        internal const string Low3 = "l3";
        internal const string High4 = "h4";
        internal const string Low4 = "l4";
        internal const string High5 = "h5";
        internal const string Low5 = "l5";
        #endregion
        #region General orders
        /// <summary>
        /// The digit uses the same 0 to 5 numbering as the high/low pairs above, so one index picks
        /// out one orders pair in each group.
        /// </summary>
        internal const string On0 = "on0";
        internal const string Off0 = "off0";
        internal const string On1 = "on1";
        internal const string Off1 = "off1";
        internal const string On2 = "on2";
        internal const string Off2 = "off2";
        internal const string On3 = "on3";
        internal const string Off3 = "off3";
        internal const string On4 = "on4";
        internal const string Off4 = "off4";
        internal const string On5 = "on5";
        internal const string Off5 = "off5";
        #endregion
        #region Sync orders
        /// <summary>
        /// These are the only orders without an index. The synoff and fsynoff strings both end in
        /// "synoff", so a receiver must match whole strings to tell them apart.
        /// </summary>
        internal const string synon = "syn";
        internal const string synoff = "synoff";
        internal const string ForceSyncOff = "fsynoff";
        internal const string pinstate = "pinstat";
        #endregion

        #endregion
    }
}
