/*
 * Opens the payment dialog for new, PowerPay, existing and batch payments, and turns the dialog's
 * outcome into a result for the caller. Each entry point checks the user's add or edit right,
 * builds a PaymentManager and a view model through PaymentUseCase, and shows PaymentForm modally.
 * On OK, it asks the manager which payments it last wrote. The int launchers return 0 when nothing
 * changed, -1 for a deletion, -2 for several split payments, or else the written payment's
 * database id. The batch launchers return the written payment data list instead, which is empty
 * when nothing was written.
 */
using System;
using System.Collections.Generic;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Presentation;
using Rallato.AccountAPI.Payments;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.PORep.Finance;
using Rallato.Shared.Legacy;
using FeatuerFlipperHelper;
using Brivino.Logging;
using Brivino.Core.Entities;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payments.Forms;
using Rallato.AccountAPI.Payments.Business;
using Pelnero.Common.Entities;
using System.Windows.Forms;

namespace Rallato.AccountAPI.Payment.Standard_and_Split.Business
{
    public static class PaymentController
    {
        /// <summary>
        /// Outcome codes the int launchers return in place of a payment id: 0 means nothing
        /// written, -1 means deleted, -2 means written as several payments.
        /// </summary>
        private const int NO_CHANGES = 0;
        private const int PAYMENT_DELETED = -1;
        private const int PAYMENTS_SPLIT = -2;

        private static readonly ILog log = Logging.MakeLogger(nameof(PaymentController));

        #region Public methods

        /// <summary>
        /// Without the add right it returns 0 and opens nothing. Any exception while building the
        /// manager, the view model or the form is logged and also gives 0.
        /// </summary>
        public static int LaunchForNew(int patientId)
        {
            int result = NO_CHANGES;        // 0

            if (Password.CheckRights(EPermission.GuarPmtsAdd))     // 162
            {
                try
                {
                    using (PaymentManager paymentManager = PaymentManager.ConstructInstanceForNewPayment(patientId))
                    {
                        // The view model's saved cards are looked up by the guarantor id found for
                        // the patient. BuildViewModelForNewPayment puts that id into the data id's
                        // PatientId.
                        PaymentViewModel paymentViewModel = BuildViewModelForNewPayment(paymentManager.GetGuarIdByPatientId(patientId));

                        using (PaymentForm paymentForm = new PaymentForm(paymentManager, paymentViewModel))
                        {
                            result = paymentForm.ShowDialog() == DialogResult.OK ? GetLaunchReturnValue(paymentManager) : NO_CHANGES;
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error("Unable to launch payment form dialog", e);
                    result = NO_CHANGES;
                }
            }

            return result;
        }

        public static int LaunchForNewFromPaymentAgreement(int patientId, decimal amountDue)
        {
            int result = NO_CHANGES;        // 0

            if (Password.CheckRights(EPermission.GuarPmtsAdd))     // 162
            {
                try
                {
                    using (PaymentManager paymentManager = PaymentManager.ConstructInstanceForNewPayment(patientId))
                    {
                        // The amount and the agreement flag are set on the manager before the view
                        // model and form are built, so the dialog opens with them already in
                        // place.
                        paymentManager.ChangePaymentAmount(amountDue);
                        paymentManager.ApplyToPaymentAgreement = true;      // Setter

                        PaymentViewModel paymentViewModel = BuildViewModelForNewPayment(paymentManager.GetGuarIdByPatientId(patientId));

                        using (PaymentForm paymentForm = new PaymentForm(paymentManager, paymentViewModel))
                        {
                            result = paymentForm.ShowDialog() == DialogResult.OK ? GetLaunchReturnValue(paymentManager) : NO_CHANGES;
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error("Unable to launch payment form dialog", e);
                    result = NO_CHANGES;
                }
            }

            return result;
        }

        /// <summary>
        /// When tryToCommitWithoutUI is true, a write is tried first and the form opens only if
        /// that write fails; when false, the form opens directly.
        /// </summary>
        public static int LaunchForPowerPay(int patientId, decimal amount, int powerPayTransactionId, short paymentTypeId,
            bool tryToCommitWithoutUI)
        {
            int result = NO_CHANGES;

            if (Password.CheckRights(EPermission.GuarPmtsAdd))
            {
                try
                {
                    using (PaymentManager paymentManager = PaymentManager.ConstructInstanceForNewPayment(patientId, amount, powerPayTransactionId))
                    {
                        paymentManager.PaymentType = paymentTypeId;

                        // Without tryToCommitWithoutUI the form opens at once. With it,
                        // TryToCommitWithoutUi returns true only when the write fails, and only
                        // then does the form open. After a successful write, result already holds
                        // the launch value and no form appears.
                        if (!tryToCommitWithoutUI || TryToCommitWithoutUi(paymentManager, ref result))
                        {
                            result = ShowPaymentView(paymentManager);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged. result keeps what it held: 0, unless the silent
                    // write had already set it.
                    log.Error("There was an error launching the payment form for PowerPay:", e);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true, meaning the form is still needed, when WritePayments reports failure.
        /// Otherwise it stores the launch value in returnValue and returns false.
        /// </summary>
        private static bool TryToCommitWithoutUi(PaymentManager manager, ref int returnValue)
        {
            if (manager.WritePayments() == false)
            {
                return true;
            }

            returnValue = GetLaunchReturnValue(manager);
            return false;
        }

        private static int ShowPaymentView(PaymentManager manager)
        {
            // Uses the view model without saved cards, unlike the new-payment launchers.
            PaymentViewModel paymentViewModel = BuildViewModel();
            using (PaymentForm paymentForm = new PaymentForm(manager, paymentViewModel))
            {
                if (paymentForm.ShowDialog() == DialogResult.OK)
                {
                    return GetLaunchReturnValue(manager);
                }
            }
            return NO_CHANGES;
        }

        public static int LaunchForExisting(IDataId dataId)
        {
            int result = NO_CHANGES;
            if (Password.CheckRights(EPermission.GuarPmtsEdit))      // 166
            {
                try
                {
                    // ExecuteForExistingPayment has to run first, because GetExistingPayment
                    // returns the payment it loaded. The manager is then built from that payment's
                    // record.
                    PaymentUseCase useCase = new PaymentUseCase(new PaymentDao(), new CreditCardTokenDao());
                    PaymentViewModel viewModel = useCase.ExecuteForExistingPayment(dataId);

                    var existingPayment = useCase.GetExistingPayment();
                    var entry = existingPayment.PaymentRecord;

                    PaymentManager manager = new PaymentManager(entry, new DefaultPaymentOptionsManager());
                    using (PaymentForm paymentForm = new PaymentForm(manager, viewModel))
                    {
                        if (paymentForm.ShowDialog() == DialogResult.OK)
                        {
                            return GetLaunchReturnValue(manager);
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error("There was a problem launching the edit payment dialog", e);
                }
            }
            return result;
        }

        public static List<IBatchPaymentData> LaunchForNewBatchPayment(int patientId)
        {
            // The manager is built before DoBatchPaymentLaunch checks the add right, and the write
            // outcome is discarded.
            using (PaymentManager manager = PaymentManager.ConstructInstanceForNewPayment(patientId))
            {
                return DoBatchPaymentLaunch(manager, EPermission.GuarPmtsAdd, out _);
            }
        }

        public static List<IBatchPaymentData> LaunchForExistingBatchPayment(int paymentId, out EPaymentDBOperation result)
        {
            // LoadExistingPayment throws when the record cannot be loaded. Nothing here catches
            // it, so the exception reaches the caller.
            using (PaymentManager manager = new PaymentManager(LoadExistingPayment(paymentId), new DefaultPaymentOptionsManager()))
            {
                return DoBatchPaymentLaunch(manager, EPermission.GuarPmtsEdit, out result);
            }
        }

        #endregion

        #region Private methods

        private static int GetLaunchReturnValue(IPaymentManager paymentManger)
        {
            int returnValue;
            List<IBatchPaymentData> paymentDataList;

            // Example: a save that split one payment into three gives SplitPayments with three
            // entries and returns -2. A split that leaves one entry returns that entry's id.
            switch (paymentManger.GetLastModifiedPayments(out paymentDataList))
            {
                case EPaymentDBOperation.Deleted:
                    returnValue = PAYMENT_DELETED;
                    break;

                case EPaymentDBOperation.NoDBOperationApplied:
                    returnValue = NO_CHANGES;
                    break;

                case EPaymentDBOperation.SignalPaymentWrite:
                    // A single write reports only the first entry's id.
                    returnValue = paymentDataList[0].PaymentDBId;
                    break;

                case EPaymentDBOperation.SplitPayments:
                    returnValue = paymentDataList.Count == 1 ? paymentDataList[0].PaymentDBId : PAYMENTS_SPLIT;
                    break;

                // Any other outcome is reported as -2.
                default:
                    returnValue = PAYMENTS_SPLIT;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns an empty list with NoDBOperationApplied when the right is missing or the dialog
        /// is not closed with OK. Without the right, the form is never opened.
        /// </summary>
        private static List<IBatchPaymentData> DoBatchPaymentLaunch(IPaymentManager manager, EPermission checkWrite, out EPaymentDBOperation result)
        {
            result = EPaymentDBOperation.NoDBOperationApplied;

            List<IBatchPaymentData> paymentDataList = new List<IBatchPaymentData>();
            if (Password.CheckRights(checkWrite))
            {
                PaymentViewModel paymentViewModel = BuildViewModel();

                using (PaymentForm paymentForm = new PaymentForm(manager, paymentViewModel))
                {
                    if (paymentForm.ShowDialog() == DialogResult.OK)
                    {
                        result = manager.GetLastModifiedPayments(out paymentDataList);
                    }
                }
            }

            return paymentDataList;
        }

        private static PaymentRecord LoadExistingPayment(int paymentId)
        {
            var paymentRecord = new PaymentRecord();
            // Throws when Load reports failure, so callers never receive an unloaded record.
            if (!paymentRecord.Load<PaymentRecord>(paymentId))
            {
                throw new Exception("Payment Record missing");
            }

            return paymentRecord;
        }

        private static PaymentViewModel BuildViewModel()
        {
            PaymentUseCase useCase = new PaymentUseCase(new PaymentDao(), new CreditCardTokenDao());
            return useCase.Execute();
        }

        /// <summary>
        /// Builds a DorroRixDataId whose PatientId is the given id. ExecuteForNewPayment uses it to
        /// load active saved cards.
        /// </summary>
        private static PaymentViewModel BuildViewModelForNewPayment(int patientId)
        {
            PaymentUseCase useCase = new PaymentUseCase(new PaymentDao(), new CreditCardTokenDao());
            var data = new DorroRixDataId(false) { PatientId = patientId };
            return useCase.ExecuteForNewPayment(data);
        }

        #endregion
    }
}
