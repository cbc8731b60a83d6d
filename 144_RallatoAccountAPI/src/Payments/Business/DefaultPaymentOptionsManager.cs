/*
 * Holds the default payment allocation type, split method and inactive-provider auto-allocate
 * flag. The values are read from the shared options store when the object is built and written
 * back only when Apply is called.
 */
using Rallato.Common;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments.Business
{
  public class DefaultPaymentOptionsManager : IDefaultPaymentOptionsManager, IDefaultPaymentOptions
  {
    public EPaymentAllocationType AllocationType { get; set; }

    public EPaymentSplitMethod PaymentSplitMethod { get; set; }

    public bool IsAutoAllocateToInactiveProviderDisabled { get; set; }

    public DefaultPaymentOptionsManager()
    {
      // The second argument is the value used when no option is stored: 3, 2 and false
      // respectively.
      this.AllocationType = (EPaymentAllocationType) OptionsProvider.Default.GetOptionValue(OptionKey.AllocationType, 3);
      this.PaymentSplitMethod = (EPaymentSplitMethod) OptionsProvider.Default.GetOptionValue(OptionKey.SplitMethod, 2);
      this.IsAutoAllocateToInactiveProviderDisabled = OptionsProvider.Default.GetOptionValue(OptionKey.AutoAllocateToInactiveProviders, false);
    }

    /// <summary>
    /// Writes all three current values back, with the enums stored as their int values.
    /// </summary>
    public void Apply()
    {
      OptionsProvider.Default.SetOptionValue(OptionKey.AllocationType, (int) this.AllocationType);
      OptionsProvider.Default.SetOptionValue(OptionKey.SplitMethod, (int) this.PaymentSplitMethod);
      OptionsProvider.Default.SetOptionValue(OptionKey.AutoAllocateToInactiveProviders, this.IsAutoAllocateToInactiveProviderDisabled);
    }
  }
}
