/*
 * Declares, inside the main form, three process DPI awareness levels numbered 0 to 2, running from
 * unaware to per-monitor aware.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Principal;
using NORREFEN.ModeOne.Data;
using System.Net.NetworkInformation;


namespace NORREFEN.ModeOne.Design
{
    public partial class Main : Form, IModeOneMain
    {
        #region "Private functions"



        /// <summary>
        /// DPI awareness modes
        /// </summary>
        internal enum PROCESS_DPI_AWARENESS
        {
            /// <summary>
            /// Each value is set explicitly, so every name keeps its integer even if members are
            /// reordered.
            /// </summary>
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }



        #endregion


    }
}
