/*
 * A theme holding a carrier range as start and end strings, plus a dental insurance plan switch.
 */
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services
{
    public interface IInsuranceCarrierAwareTheme : IThemeEngineTheme, ITheme
    {
        string StartCarrier { get; set; }
        string EndCarrier { get; set; }

        bool UseDentalInsurancePlan { get; set; }
    }
}
