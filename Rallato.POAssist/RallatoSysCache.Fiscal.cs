using Rallato.PORep.Practice;

namespace Rallato.POAssist
{
    /// <summary>
    /// The month that the practice's fiscal year starts in (the practice record, admin.rsc); January
    /// while the practice has not set one.
    /// </summary>
    public partial class RallatoSysPractice
    {
        public short FiscalMonth
        {
            get
            {
                var month = new PracticeRecord().FiscalMonth;
                return month >= 1 && month <= 12 ? month : (short)1;
            }
        }
    }
}
