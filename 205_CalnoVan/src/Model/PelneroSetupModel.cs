using CalnoVan.Model.Enum;

namespace CalnoVan.Model
{
    /// <summary>
    /// What the wizard's pages share: the providers and staff, the operatories, and the setup type
    /// chosen on the first page.
    /// </summary>
    public class PelneroSetupModel
    {
        public static ESetupType ETypeResult { get; set; }

        public ProvidersList<ProviderRecordDecorator> Providers { get; } = new ProvidersList<ProviderRecordDecorator>("RSCCHANGES");

        public ProvidersList<RscOpRecordDecorator> Operatories { get; } = new ProvidersList<RscOpRecordDecorator>("OPCHANGES");
    }
}
