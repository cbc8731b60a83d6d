/*
 * Modal consent prompt: ShowDialog makes a new view from the static ViewFactory, which has to be
 * assigned beforehand, binds this model to it and adopts the view as invoker. It then returns the
 * dialog outcome, reading null as false. AddConsent and Cancel close the dialog by setting
 * DialogResult to true or false.
 */
using System.Windows.Input;
using Brivino.Core;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.VerifyStatements.ViewModels
{
    public class TextConsentViewModel : BaseViewModel, ITextConsentViewModel
    {
        private bool _consentObtained;
        private ITextConsentView _view;


        public static IFactory<ITextConsentView> ViewFactory { get; set; }

        public bool ConsentObtained
        {
            get => _consentObtained;
            set
            {
                _consentObtained = value;
                NotifyPropertyChanged(nameof(ConsentObtained));
                NotifyPropertyChanged(nameof(AddConsentButtonEnabled));
            }
        }

        /// <summary>
        /// The add button follows ConsentObtained, whose setter raises both changes on every
        /// assignment.
        /// </summary>
        public bool AddConsentButtonEnabled => ConsentObtained;

        public TextConsentViewModel() : base(null)
        {
        }
        
        public bool ShowDialog()
        {
            _view = ViewFactory.Make();
            _view.SetDataContext(this);
            SetInvoker(_view);

            return _view.ShowDialog() ?? false;
        }

        private ICommand _addConsentCommand;
        public ICommand AddConsentCommand => _addConsentCommand ?? (_addConsentCommand = CommandFactory.Make(AddConsent));

        private void AddConsent()
        {
            _view.DialogResult = true;
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = CommandFactory.Make(Cancel));

        private void Cancel()
        {
            _view.DialogResult = false;
        }
    }
}
