using Rallato.PORep.Practice;

namespace Rallato.POAssist
{
    public partial class Provider
    {
        /// <summary>The provider's fee schedule (admin.provider_view feesched); 0 when none is set.</summary>
        public short FeeScheduleId
        {
            get { return string.IsNullOrEmpty(ProviderId) ? (short)0 : new ProviderRecord(ProviderId).FeeSchedule; }
        }
    }
}
