/*
 * Backs the statement submission dialog. It holds the guarantor list and the loaded settings, uses
 * the direct print option to choose which send button gets first focus, and shows the promo link
 * only when promos are enabled. Each send command hands the guarantor list to its own controller,
 * reached through that controller's static Factory, and then closes the dialog; Close only closes
 * it.
 */
using System.Windows.Input;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementViewModel : BaseViewModel
    {
        /// <summary>
        /// Each command field is filled on first read of its property and then reused.
        /// </summary>
        private ICommand _closeCommand;
        private ICommand _sendToBatchCommand;
        private ICommand _sendElectronicallyCommand;
        private ICommand _sendToPrintCommand;
        private ICommand _launchPromoCommand;
        private bool _sendElectronicallyHasFocus;
        private bool _sendToPrintHasFocus;
        private bool _sendToBatchHasFocus;
        private readonly IBillingStatementSubmissionView _view;

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = CommandFactory.Make(CloseView));
            }
        }
        public ICommand SendToBatchCommand
        {
            get
            {
                return _sendToBatchCommand ?? (_sendToBatchCommand = CommandFactory.Make(SendToBatch));
            }
        }
        public ICommand SendElectronicallyCommand
        {
            get
            {
                return _sendElectronicallyCommand ?? (_sendElectronicallyCommand = CommandFactory.Make(SendElectronically));
            }
        }
        public ICommand SendToPrintCommand
        {
            get
            {
                return _sendToPrintCommand ?? (_sendToPrintCommand = CommandFactory.Make(SendToPrint));
            }
        }
        public ICommand LaunchPromoCommand
        {
            get
            {
                return _launchPromoCommand ?? (_launchPromoCommand = CommandFactory.Make(LaunchPromo));
            }
        }

        public GenerateBillingStatementsRequest Request { get; set; }
        public GenerateBillingStatementsGuarantorListRequest GuarantorListRequest { get; set; }

        /// <summary>
        /// Set only by the constructor and raises no change notification, so the flag records the
        /// initial choice only.
        /// </summary>
        public bool SendElectronicallyHasFocus
        {
            get
            {
                return _sendElectronicallyHasFocus;
            }
            // Each setter also asks the view to focus its button when the value is true.
            private set
            {
                _sendElectronicallyHasFocus = value;
                if (value)
                    _view.FocusOnElectronically();
            }
        }

        public bool SendToPrintHasFocus
        {
            get
            {
                return _sendToPrintHasFocus;
            }
            private set
            {
                _sendToPrintHasFocus = value;
                if (value)
                    _view.FocusOnPrint();
            }
        }
        public bool SendToBatchHasFocus
        {
            get
            {
                return _sendToBatchHasFocus;
            }
            private set
            {
                _sendToBatchHasFocus = value;
                if (value)
                    _view.FocusOnBatch();
            }
        }
        /// <summary>
        /// Reads through Request, so it throws if the view model was built with a null request.
        /// </summary>
        private bool IsShowPromosEnabled
        {
            get
            {
                return Request.IsShowPromosEnabled;
            }
        }
        /// <summary>
        /// Mirrors the show-promos setting as loaded when the dialog opened; it raises no change
        /// notification.
        /// </summary>
        public bool QuickBillPromoIsVisible
        {
            get
            {
                return IsShowPromosEnabled;
            }
        }

        public GenerateBillingStatementViewModel(GenerateBillingStatementsGuarantorListRequest guarantorListRequest, GenerateBillingStatementsRequest request, IBillingStatementSubmissionView view) : base(null)
        {
            GuarantorListRequest = guarantorListRequest;
            Request = request;
            _view = view; 
            // Order matters: _view must be assigned first because each focus setter calls it. All
            // three setters run, and only the one given a true flag asks the view for focus.
            SendElectronicallyHasFocus = SetFocusForSendElectronically(Request.DirectPrintOption);
            SendToPrintHasFocus = SetFocusForSendToPrint(Request.DirectPrintOption);
            SendToBatchHasFocus = SetFocusForSendToBatch(Request.DirectPrintOption);
        }

        /// <summary>
        /// Example: Batch focuses only the batch button, Print only the print button, and either
        /// electronic option only the electronic button. Any other option leaves all three flags
        /// false, so no button gets focus here.
        /// </summary>
        private bool SetFocusForSendToBatch(Rallato.PORep.Ledger.EDirectPrintOption option)
        {
            return option == Rallato.PORep.Ledger.EDirectPrintOption.Batch ? true : false;
        }

        private bool SetFocusForSendToPrint(Rallato.PORep.Ledger.EDirectPrintOption option)
        {
            return option == Rallato.PORep.Ledger.EDirectPrintOption.Print ? true : false;
        }

        private bool SetFocusForSendElectronically(Rallato.PORep.Ledger.EDirectPrintOption option)
        {
            // Two enum values map to the one electronic button, so real-time and regular
            // electronic sending share the same first focus.
            return option == Rallato.PORep.Ledger.EDirectPrintOption.SendElectronically || option == Rallato.PORep.Ledger.EDirectPrintOption.SendRealTimeElectronically ? true : false;
        }

        /// <summary>
        /// Errors opening the promo page are handled inside the promo use case, not here.
        /// </summary>
        private void LaunchPromo()
        {
            LaunchPromoController.Factory.Make().Execute();
        }

        private void CloseView()
        {
            _view.CloseView();
        }

        /// <summary>
        /// Each send action closes the dialog only after its controller returns, so an exception
        /// propagates and leaves the dialog open.
        /// </summary>
        private void SendToBatch()
        {
            SendToBatchController.Factory.Make().SendToBatch(GuarantorListRequest);
            _view.CloseView();
        }

        private void SendElectronically()
        {
           // Unlike batch and print, the electronic controller takes the bare id list instead of
           // the request object.
           ElectronicBillingStatementsForGivenGuarantorsController.Factory.Make().Execute(GuarantorListRequest.GuarantorIds);
            _view.CloseView();
        }

        private void SendToPrint()
        {
            SendToPrintController.Factory.Make().SendToPrint(GuarantorListRequest);
            _view.CloseView();
        }
    }
}
