/*
 * Drives the PINpad status window by writing text, icon and visibility flags into one view model
 * that lasts as long as the presenter. PresentDeviceStatus makes the view through the static
 * Factory, attaches it to the view model and shows it, and CloseDeviceStatus waits until that view
 * is showing. Each state method overwrites only some of the shared view model's fields. Fields a
 * state does not set keep whatever the previous state left.
 */
using System;
using System.Threading;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.DeviceStatus
{
    public class DeviceStatusPresenter : IDeviceStatusPresenter
    {
        /// <summary>
        /// Created once with no invoker, and the view is attached later in MakeAndAssignView, so
        /// state methods can fill it before the window exists.
        /// </summary>
        private readonly DeviceStatusViewModel viewModel;
        private IDeviceStatusView deviceStatusView;
        /// <summary>
        /// Must be set before PresentDeviceStatus, which calls Make on it.
        /// </summary>
        public static IFactory<IDeviceStatusView> Factory { get; set; }

        public DeviceStatusPresenter()
        {
            viewModel = new DeviceStatusViewModel(null);
        }

        public void PresentDeviceStatus()
        {
            // The view is made and attached to the view model before View is called, so the view
            // model already has its invoker when shown.
            MakeAndAssignView();
            deviceStatusView.View(viewModel);
        }

        public void CloseDeviceStatus()
        {
            // Blocks the calling thread, spinning until a view exists and reports it is showing. A
            // close that runs ahead of PresentDeviceStatus on another thread therefore waits, and
            // PresentDeviceStatus has to be called for this to return.
            SpinWait.SpinUntil(() => deviceStatusView != null && deviceStatusView.IsShowing);

            deviceStatusView.CloseView();
        }

        public void DeviceConnecting()
        {
            viewModel.DeviceStatus = "Connecting to the PINpad device";
            viewModel.UserInstructions = "Please wait while the device is initialized.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.ProgressBar);

            viewModel.ShowAmount = false;
            viewModel.ShowUserInput = false;
        }

        public void Processing()
        {
            viewModel.DeviceStatus = "Processing Transaction...";
            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.ProgressBar);

            viewModel.ShowAmount = false;
            viewModel.ShowUserInput = false;
        }

        public void DeviceIsReadyForPayment(DeviceReadyModel deviceReadyModel)
        {
            // Under a US culture, an amount of 12.5 sets Amount to "Amount: $12.50". The status
            // text and icon then come from the ready state chosen from DoManualCardEntry.
            viewModel.Amount = FormatAmountForDisplay(deviceReadyModel.Amount) ?? "";
            viewModel.PatientOrGuarantor = FormatPatientOrGuarantorForDisplay(deviceReadyModel);

            DeviceIsReadyForTransaction(deviceReadyModel.DoManualCardEntry);
        }

        public void DeviceIsReadyForRefund(DeviceReadyModel deviceReadyModel)
        {
            // Appends the refund marker, so 12.5 gives "Amount: $12.50 (Refund)". The same manual
            // or card-ready screen as a payment follows.
            viewModel.Amount = FormatAmountForDisplay(deviceReadyModel.Amount) + " (Refund)";
            viewModel.PatientOrGuarantor = FormatPatientOrGuarantorForDisplay(deviceReadyModel);

            DeviceIsReadyForTransaction(deviceReadyModel.DoManualCardEntry);
        }

        /// <summary>
        /// Unlike payment and refund, a void ignores DoManualCardEntry and always shows the card
        /// icon with its own instructions.
        /// </summary>
        public void DeviceIsReadyForVoidTransaction(DeviceReadyModel deviceReadyModel)
        {
            viewModel.DeviceStatus = "Insert, swipe or enter the card number on the PINpad";
            viewModel.UserInstructions = "The original credit card and terminal are required.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.CreditCard);

            viewModel.Amount = FormatAmountForDisplay(deviceReadyModel.Amount) + " (Void)";
            viewModel.PatientOrGuarantor = FormatPatientOrGuarantorForDisplay(deviceReadyModel);

            viewModel.ShowAmount = true;
            viewModel.ShowPatientOrGuarantor = true;
            viewModel.ShowUserInput = false;
        }

        /// <summary>
        /// Leaves Amount and PatientOrGuarantor as they were, so they show whatever an earlier
        /// ready call set, or nothing if none did.
        /// </summary>
        public void DeviceIsReadyForManualTransaction()
        {
            viewModel.DeviceStatus = "Enter the card number on the PINpad";
            viewModel.UserInstructions =
                "Type the card number on the PINpad device, then press the green button.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.ManualCard);

            viewModel.ShowAmount = true;
            viewModel.ShowPatientOrGuarantor = true;
            viewModel.ShowUserInput = false;
        }

        public void DeviceIsSettingUp()
        {
            viewModel.DeviceStatus = "Setting up and updating the PINpad";
            viewModel.UserInstructions =
                "This may take several minutes to perform. Do not unplug the PINpad device or close the program.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.ProgressBar);

            viewModel.ShowAmount = false;
            viewModel.ShowUserInput = false;
        }

        /// <summary>
        /// Hides the amount, so an Amount set earlier stays in the view model but off screen. The
        /// charge is stated in the instruction text instead.
        /// </summary>
        public void DeviceIsReadyForPreAuthorization()
        {
            viewModel.DeviceStatus = "Insert, swipe, or enter the card number";
            viewModel.UserInstructions =
                "A $2.00 pre-authorization will be charged to verify the card for future payments. This will show as pending on the cardholder's statement and will be reversed within 3-5 business days.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.CreditCard);

            viewModel.ShowAmount = false;
            viewModel.ShowUserInput = false;
        }

        /// <summary>
        /// Same text and icon as DeviceIsSettingUp, but also shows the user input area with a Close
        /// button and guidance on spotting when the update is done. The button runs whatever action
        /// SetUserInputButtonCommand registered.
        /// </summary>
        public void DeviceIsUpdating()
        {
            viewModel.DeviceStatus = "Setting up and updating the PINpad";
            viewModel.UserInstructions =
                "This may take several minutes to perform. Do not unplug the PINpad device or close the program.";

            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.ProgressBar);

            viewModel.ShowAmount = false;
            viewModel.UserInputButtonText = "Close";
            viewModel.ShowUserInput = true;
            viewModel.UserInputText = "Unfortunately, we are often unable to detect when the PINpad is in the process of " +
                                      "being updated. When the PINpad is finished updating, it will show one of the following on the display:" +
                                      "\r\n\r\n" +
                                      "  •  Idle screen message (if you entered one for the device)\r\n" +
                                      "  •  Device manufacturer's logo\r\n" +
                                      "  •  triPOS logo\r\n\r\n" +
                                      "Once you see one of the above shown on the PINpad display AND it remains shown for longer than 10 seconds, " +
                                      "click Close.";
        }

        /// <summary>
        /// Registers the action run by the view model's CloseCommand; registering again replaces
        /// the earlier action.
        /// </summary>
        public void SetUserInputButtonCommand(Action action)
        {
            viewModel.SetUserInputButtonCommand(action);
        }

        /// <summary>
        /// Payment and refund both end here, choosing the manual-entry screen or the insert, swipe
        /// or tap screen.
        /// </summary>
        private void DeviceIsReadyForTransaction(bool doManualCardEntry)
        {
            if (doManualCardEntry)
            {
                DeviceIsReadyForManualTransaction();
            }
            else
            {
                DeviceIsReadyForTransaction();
            }
        }

        private void MakeAndAssignView()
        {
            deviceStatusView = Factory.Make();
            viewModel.SetInvoker(deviceStatusView);
        }

        private string FormatAmountForDisplay(decimal amount)
        {
            return string.Format("Amount: {0:C}", amount);
        }

        /// <summary>
        /// The guarantor shows only when IsGuarantor is set and the account is family or split, and
        /// split wins when both are set. With IsGuarantor true, IsFamilyAccount true and IsSplit
        /// false, the result is "Guarantor: " plus the name and " [Family Account]". A guarantor
        /// with neither flag, and any non-guarantor, gets "Patient: " plus Patient.
        /// </summary>
        private string FormatPatientOrGuarantorForDisplay(DeviceReadyModel deviceReadyModel)
        {
            if (deviceReadyModel.IsGuarantor)
            {
                if (deviceReadyModel.IsFamilyAccount || deviceReadyModel.IsSplit)
                {
                    if (deviceReadyModel.IsSplit == false)
                    {
                        return "Guarantor: " + deviceReadyModel.Guarantor + " [Family Account]";
                    }

                    return "Guarantor: " + deviceReadyModel.Guarantor + " [Split]";
                }
            }

            return "Patient: " + deviceReadyModel.Patient;
        }

        private void DeviceIsReadyForTransaction()
        {
            viewModel.DeviceStatus = "Insert, swipe, or tap the card";
            viewModel.UserInstructions = "Mobile payment applications may also be used.";
            viewModel.SetDeviceIcon(DeviceStatusViewModel.DeviceStatusIcon.CreditCard);

            viewModel.ShowAmount = true;
            viewModel.ShowPatientOrGuarantor = true;
            viewModel.ShowUserInput = false;
        }
    }
}
