/*
 * Holds the setup type chosen on this page and raises EType change notifications for the bindings.
 * On save it copies the type into PelneroSetupModel.ETypeResult and always reports success;
 * loading and setup do nothing.
 */
using CalnoVan.Model;
using CalnoVan.Model.Enum;

namespace CalnoVan.ViewModel
{
    public class CheckSetupTypePageViewModel : PageViewModelBase
    {
        private ESetupType m_eType;
        public ESetupType EType
        {
            get => m_eType;

            set
            {
                m_eType = value;
                RaisePropertyChanged("EType");
            }
        }

        public override bool SaveData()
        {
            PelneroSetupModel.ETypeResult = m_eType;
            return true;
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {

        }

        protected override void LoadDataImplementation()
        {

        }
    }
}
