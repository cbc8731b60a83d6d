namespace Rallato.AccountAPI.Payments.Batch
{
    using Brivino.Core.Entities;
    using Brivino.Pos.Core.PayFeatureService;
    using Rallato.Common;
    using Pelnero.Common.Entities;

    /// <summary>
    /// This class implements the IPayFeatureService interface.
    /// </summary>
    public class PayFeatureService : IPayFeatureService
    {
        /// <summary>
        /// Pos common API options provider service
        /// </summary>
        private readonly IOptionsProviderService optionsProviderService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PayFeatureService" /> class.
        /// </summary>
        /// <param name="optionsProviderService">The options provider service.</param>
        public PayFeatureService(IOptionsProviderService optionsProviderService)
        {
            this.optionsProviderService = optionsProviderService;
        }

        /// <summary>
        /// Checks if pay feature is available by given type.
        /// </summary>
        /// <param name="payFeature">The pay feature.</param>
        /// <returns><value>true</value> if available; otherwise <value>false</value>.</returns>
        public bool IsPayFeatureAvailable(IDataId payFeature)
        {
            // Only the insurance pay data id is recognised. Any other id type reports unavailable
            // without reading the option, and a missing option also reads as false.
            return payFeature is InsurancePayDataId &&
                   this.optionsProviderService.GetOptionValue(OptionSection.DorroRix, OptionKey.InsurancePayEnabled, false);
        }

        /// <summary>
        /// Sets current Pay Feature availability
        /// </summary>
        /// <param name="payFeature">Type of availability.</param>
        /// <param name="setEnabled">Availabaility.</param>
        public void SetPayFeatureAvailableTo(IDataId payFeature, bool setEnabled)
        {
            // Ids of any other type are ignored silently, so the call does nothing for them and
            // leaves the option unchanged.
            if (payFeature is InsurancePayDataId)
            {
                this.optionsProviderService.SetOptionValue(OptionSection.DorroRix, OptionKey.InsurancePayEnabled, setEnabled);
            }
        }
    }
}
