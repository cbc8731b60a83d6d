/*
 * Holds the provider-scope setting as two mutually exclusive flags. It loads the setting from the
 * settings service on construction and writes it back on SaveSettings.
 */
namespace SignatureManager.ViewModels
{
    using Brivino.Gui.Mvvm;

    public class SignatureManagerSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// The two flags are kept opposite by both setters, so exactly one of them is true after
        /// any assignment.
        /// </summary>
        private bool isPrivateOnly;
        private bool isPrivateAndAdditional;

        private SignatureManagerSettingsService signatureManagerSettingsService;

        public SignatureManagerSettingsViewModel(IInvoker invoker) : base(invoker)
        {
            this.signatureManagerSettingsService = new SignatureManagerSettingsService();
            // Goes through the setter so that IsPrivateAndAdditional is set to the opposite of the
            // stored value.
            this.IsPrivateOnly = this.signatureManagerSettingsService.GetIsPrimaryProviderSetting();
        }

        public SignatureManagerSettingsViewModel() : this(null)
        {

        }

        public bool IsPrivateOnly
        {
            get
            {
                return this.isPrivateOnly;

            }
            set
            {
                this.isPrivateOnly = value;
                this.isPrivateAndAdditional = !value;
            }
        }

        public bool IsPrivateAndAdditional
        {
            get
            {
                return this.isPrivateAndAdditional;
            }
            set
            {
                // The inner assignment stores the value and yields it. For example, setting true
                // leaves isPrivateAndAdditional true and isPrivateOnly false.
                this.isPrivateOnly = !(this.isPrivateAndAdditional = value);
            }
        }

        public void SaveSettings()
        {
            // Only IsPrivateOnly is persisted, because the other flag is always its opposite.
            this.signatureManagerSettingsService.SetIsPrimaryProviderSetting(this.IsPrivateOnly);
        }
    }
}
