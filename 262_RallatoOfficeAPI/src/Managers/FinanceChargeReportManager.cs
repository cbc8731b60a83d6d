/*
 * Registers the finance charge report with the recurring-task system. The base ChargeReportManager
 * is constructed with the Finance form flavor, and this class adds only the fixed title,
 * identifier, icon, description, version and priority the scheduler shows.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;

namespace Rallato.Office.API.Managers
{
    public class FinanceChargeReportManager : ChargeReportManager, IRecurringTaskRegisterable, IRecurringTaskManager
    {
        #region Constructors
        public FinanceChargeReportManager()
            : base(EChargeFormFlavor.Finance)
        {
        }
        #endregion

        #region IRecurringTaskRegisterable methods
        public string Title
        {
            get { return "Finance Charge Report"; }
        }
        public string GUID
        {
            get { return "6691C94D-E248-430D-84D7-1D9A0AA40C09"; }
        }
        public Bitmap IconImage
        {
            get { return Rallato.Office.API.Properties.Resources.Fin_Chrg_Rprt_32; }
        }
        public string Description
        {
            get { return "Schedule a Finance Charge Report"; }
        }
        public decimal Version
        {
            get { return 1m; }
        }
        public short Priority
        {
            get { return 5; }
        }
        #endregion

    }
}
