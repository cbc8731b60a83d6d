/*
 * Holds program-wide page setup and list state as static fields, so every form reads and writes
 * the same paper size, source, margins, orientation and shrink-to-fit choice, along with the
 * shared PatDataList and ColumnHeaderList.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.Shared.Forms.Database;
using Rallato.Shared.Db;
using Rallato.Shared.Legacy.Db;
using Rallato.Fee_Manager.Eob;
using Rallato.Data;
using Rallato.Data.DataObject.SimpleProviders;
using Rallato.Data.QuickReport;
using eDentalBilling;
using Rallato.Common;
using System.Security.Cryptography;
using Rallato.Shared.Forms;
using Splash; 
using Splash.Database;
using Rallato.Shared.Forms.Controls;
using eDentalBilling.Controllers;
using System.Drawing.Imaging;
using Rallato.Patchworks.Shared.Nondb.Classes.BroadcastLeaveApptChanges;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared.Nondb.Classes.BroadcastNewApptData;
using Rallato.Shared.Forms.Reports;
using System.Web.Script.Serialization;
using System.Web.Configuration;
using FeatureFlipper;

namespace ListManager
{
    static class Dlm
    {
        public const string TITLE = "Pelnero List Manager";
        public const int COLUM_NUMBER_PORTRAIT = 10;
        public const int COLUM_NUMBER_LANDSCAPE = 13;

        public const string SECTION = "Report";
        public const string PRINTER = "Printer";

        /// <summary>
        /// PaperSize and PaperSource start null until assigned, so readers have to check them
        /// before use.
        /// </summary>
        public static PaperSize PaperSize;
        public static PaperSource PaperSource;
        public static bool Landscape;
        public static bool BPageSetup = false;
        public static int PaperSizeSelectedIndex = 0;
        public static int PaperSourceSelectedIndex = 0;
        /// <summary>
        /// Margins values are hundredths of an inch, so 100 on each side gives one-inch margins.
        /// </summary>
        public static Margins Margins = new Margins(100, 100, 100, 100);
        public static bool IsShrinkToFit = false;
        /// <summary>
        /// Both lists are created once and shared; code that clears or refills them changes what
        /// every reader sees.
        /// </summary>
        public static List<PatientData> PatDataList = new List<PatientData>();
        public static List<OlvColumnHeader> ColumnHeaderList = new List<OlvColumnHeader>();
    }
}
