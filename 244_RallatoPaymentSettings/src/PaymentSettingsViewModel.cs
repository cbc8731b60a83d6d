/*
 * Holds the state of the tabbed payment settings view: which tab header is loaded, the user
 * controls each tab supplies, and one settings controller per tab. The view passes controls in
 * through SetWorldpayControl and SetControl, which create the tab controllers and load their
 * settings. Before a tab switch or close, CanSwitchToNewTab and Close_Command ask the current
 * tab's controller about unsaved changes and may prompt the user to save. GetTabName and
 * HasPermission map tab numbers and headers to names and permission checks.
 */
using System.Windows.Input;
using Pelnero.BillingStatements.Settings;
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.ImportSettings;
using Rallato.PaymentSettings.Entities;
using Rallato.PaymentSettings.PracticePaySettings;
using Rallato.RequestToPay.Settings;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Entities;
using Brivino.Core.Ui.Wpf;

namespace Rallato.PaymentSettings
{
    public class PaymentSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Header of the tab last passed to LoadControl. It stays null until the first load, which
        /// CanSwitchToNewTab treats as the view still loading.
        /// </summary>
        private string header;
        /// <summary>
        /// GetController caches these controllers per header, and SetControl replaces them.
        /// </summary>
        private IPaymentSettingsModuleController importSettingsSettingsController;
        private IPaymentSettingsModuleController practicePaySettingsController;
        private IPaymentSettingsModuleController quickBillSettingsController;
        private IPaymentSettingsModuleController requestToPaySettingsController;
        private ICommand closeCommand;
        private bool showWarningIconForImportSettings;

        public PaymentSettingsViewModel(IInvoker invoker, ICommandFactory commandFactory)
            : base(invoker)
        {
            CommandFactory = commandFactory;
        }

        /// <summary>
        /// The parameterless form passes a null invoker and sets no CommandFactory here.
        /// </summary>
        public PaymentSettingsViewModel() : base(null)
        {
        }

        /// <summary>
        /// Both default to true, and this class never changes them.
        /// </summary>
        public bool ShowImportSettingsTab { get; set; } = true;
        public bool ShowQuickBillTab { get; set; } = true;


        /// <summary>
        /// Unknown headers, including "DorroRix", have no controller, so nothing is loaded for
        /// them.
        /// </summary>
        public void LoadControl(string newHeader)
        {
            // The header is stored even when no controller exists for it, so later unsaved-change
            // checks look at this tab.
            header = newHeader;

            var controller = GetController(newHeader);
            controller?.LoadSettings();
        }

        /// <summary>
        /// The command is created once on first read and then reused; it passes the IClosable it
        /// receives to Close_Command.
        /// </summary>
        public ICommand CloseCommand => closeCommand ??
                                        (closeCommand = CommandFactory.Make<IClosable>(Close_Command));

        public void Close_Command(IClosable view)
        {
            // Only a tab whose controller reports unsaved changes triggers the prompt; otherwise
            // the view closes straight away.
            var controller = GetController(header);
            if (controller != null && controller.HasUnsavedChanges())
            {
                // The view stays open only when the user chose to save and the save failed.
                if (!ShowSaveChangesDialogAndUserCanLeave())
                {
                    return;
                }
            }

            view.CloseView();
        }

        /// <summary>
        /// Returns false only when the user answers Yes and the controller's SaveSettings returns
        /// false. Any other answer leaves without saving, and Yes with no controller also returns
        /// true. For example, Yes followed by a failed save gives false, so the caller keeps the
        /// current tab or view.
        /// </summary>
        private bool ShowSaveChangesDialogAndUserCanLeave()
        {
            var messagePresenter = new MessagePresenter();
            var messageDetails = new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "Would you like to save your changes before leaving?"
            };
            var dialogResult = messagePresenter.WarnUserWithQuestion(messageDetails);
            if (dialogResult == BrivinoDialogResult.Yes)
            {
                var controller = GetController(header);
                if (controller != null)
                {
                    var saveResult = controller.SaveSettings();

                    if (!saveResult)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The view supplies these through SetControl and SetWorldpayControl, and GetController
        /// builds controllers from whatever they hold at that moment.
        /// </summary>
        private IOnlinePaymentSettingsUserControl OnlinePaymentSettingsControl { get; set; }
        private IPracticePaySettingsUserControl PracticePaySettingsControl { get; set; }
        private IQuickBillSettingsUserControl QuickBillSettingsControl { get; set; }
        private IRequestToPaySettingsUserControl RequestToPaySettingsControl { get; set; }
        /// <summary>
        /// The Practice Pay, QuickBill and Request to Pay controllers all receive this same
        /// control.
        /// </summary>
        private IWorldpaySettingsUserControl WorldpaySettingsControl { get; set; }
        public bool ShowDorroRixTab { get; set; }
        public bool ShowPracticePayTab { get; set; }
        public bool ShowRequestToPayTab { get; set; }

        /// <summary>
        /// Returns the cached controller for a header, or creates and caches it on first request.
        /// Headers outside the four cases give null, which callers treat as nothing to load, save
        /// or check.
        /// </summary>
        private IPaymentSettingsModuleController GetController(string h)
        {
            switch (h)
            {
                case "Import Settings":
                    return importSettingsSettingsController ?? (importSettingsSettingsController =
                               OnlinePaymentSettingsController.Factory.Make(OnlinePaymentSettingsControl));

                case "Practice Pay":
                    return practicePaySettingsController ?? (practicePaySettingsController =
                               PracticePaySettingsController.Factory.Make(PracticePaySettingsControl,
                                   WorldpaySettingsControl));

                case "QuickBill":
                    return quickBillSettingsController ?? (quickBillSettingsController =
                               QuickBillSettingsController.Factory.Make(QuickBillSettingsControl,
                                   WorldpaySettingsControl));

                case "Request to Pay":
                    return requestToPaySettingsController ?? (requestToPaySettingsController =
                               RequestToPaySettingsController.Factory.Make(RequestToPaySettingsControl,
                                   WorldpaySettingsControl));
            }
            return null;
        }

        /// <summary>
        /// Should run before SetControl or GetController for the three tabs that take
        /// WorldpaySettingsControl, because each controller is built with the value present at
        /// creation. Content of another type throws InvalidCastException.
        /// </summary>
        public void SetWorldpayControl(object content)
        {
            WorldpaySettingsControl = (IWorldpaySettingsUserControl)content;
        }

        public bool ShowWarningIconForImportSettings
        {
            get { return showWarningIconForImportSettings; }
            set
            {
                // Change notification is raised only when the value actually changes.
                if (value != showWarningIconForImportSettings)
                {
                    showWarningIconForImportSettings = value;
                    NotifyPropertyChanged("ShowWarningIconForImportSettings");
                }
            }
        }

        /// <summary>
        /// Unlike GetController, each call replaces the tab's controller with a new one built from
        /// the given content; LoadControl then records the header and loads its settings. Content
        /// of the wrong type for a known header throws InvalidCastException, and other headers go
        /// straight to LoadControl.
        /// </summary>
        public void SetControl(string newHeader, object content)
        {
            switch (newHeader)
            {
                case "Import Settings":
                    OnlinePaymentSettingsControl = (IOnlinePaymentSettingsUserControl)content;
                    importSettingsSettingsController =
                        OnlinePaymentSettingsController.Factory.Make(OnlinePaymentSettingsControl);
                    break;
                case "Practice Pay":
                    PracticePaySettingsControl = (IPracticePaySettingsUserControl)content;
                    practicePaySettingsController =
                        PracticePaySettingsController.Factory.Make(PracticePaySettingsControl,
                            WorldpaySettingsControl);
                    break;
                case "QuickBill":
                    QuickBillSettingsControl = (IQuickBillSettingsUserControl)content;
                    quickBillSettingsController =
                        QuickBillSettingsController.Factory.Make(QuickBillSettingsControl,
                            WorldpaySettingsControl);
                    break;
                case "Request to Pay":
                    RequestToPaySettingsControl = (IRequestToPaySettingsUserControl)content;
                    requestToPaySettingsController =
                        RequestToPaySettingsController.Factory.Make(RequestToPaySettingsControl,
                            WorldpaySettingsControl);
                    break;
                // Pelnero Pay has no settings controller here; the header differs from "Pelnero
                // Pay" used by GetTabName and HasPermission.
                case "DorroRix":
                    break;
            }

            LoadControl(newHeader);
        }

        public bool CanSwitchToNewTab(string newHeader)
        {
            // Reselecting the current tab is refused, so no save prompt is shown for it.
            if (header == newHeader)
            {
                return false;
            }

            if (string.IsNullOrEmpty(header)) //Empty when control is loading
            {
                return true;
            }

            // Leaving is allowed unless the current tab has unsaved changes and the save prompt
            // reports that the user cannot leave.
            var controller = GetController(header);
            if (controller != null && controller.HasUnsavedChanges())
            {
                if (!ShowSaveChangesDialogAndUserCanLeave())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps tab numbers to the header strings used elsewhere in this class. For example, 3
        /// gives "Practice Pay", while 0, 1 or any number above 5 falls to the default name.
        /// </summary>
        public string GetTabName(int paymentSettingsTab)
        {
            switch (paymentSettingsTab)
            {
                case 2:
                    return "QuickBill";
                case 3:
                    return "Practice Pay";
                case 4:
                    return "Request to Pay";
                case 5:
                    return "Import Settings";
                default:
                    return "Pelnero Pay";
            }

        }

        public bool HasPermission(string newHeader)
        {
            // A new permissions service is made on each call.
            var permissionsService = Pelnero.DorroRix.DataAccess.PermissionsService.Factory.Make();
            switch (newHeader)
            {
                case "Pelnero Pay":
                    // This header checks the Brivino.Pos.Entities permission enum, while the other
                    // checks use the Rallato.Common.Security enum of the same name.
                    return permissionsService.CheckPermissions(Brivino.Pos.Entities.EPermission.Settings);
                case "QuickBill":
                    return permissionsService.CheckPermissions(Rallato.Common.Security.EPermission.ElectronicBillingSettings);
                case "Practice Pay":
                    return permissionsService.CheckPermissions(Rallato.Common.Security.EPermission.PracticePaySetup);
                case "Request to Pay":
                    // Request to Pay and any unlisted header need no permission.
                    return true;
                case "Import Settings":
                    return permissionsService.CheckPermissions(Rallato.Common.Security.EPermission.ImportOptionsSetup);
                default:
                    return true;
            }
        }
    }
}
