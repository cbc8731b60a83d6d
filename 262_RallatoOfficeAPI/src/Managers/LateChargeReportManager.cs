/*
 * Registers the late charge report with the recurring-task system. The base ChargeReportManager is
 * constructed with the Late form flavor, and this class supplies only the fixed title, identifier,
 * icon, description, version and priority.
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
    public class LateChargeReportManager : ChargeReportManager, IRecurringTaskRegisterable, IRecurringTaskManager
    {
        #region Constructors
        public LateChargeReportManager()
            : base(EChargeFormFlavor.Late)
        {
        }
        #endregion

        #region IRecurringTaskRegisterable methods
        public string Title
        {
            get { return "Late Charge Report"; }
        }
        public string GUID
        {
            get { return "0CC3D0E4-E31E-4439-95C6-125AF8D48ECC"; }
        }
        public Bitmap IconImage
        {
            get { return Rallato.Office.API.Properties.Resources.Late_Charge_Report_32; }
        }
        public string Description
        {
            get { return "Schedule a Late Charge Report"; }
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
