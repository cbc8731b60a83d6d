/*
 * Deletes a group of offsetting adjustments after the user confirms it in a warning dialog. An
 * OffsettingAdjustmentManager built from the adjustment ID decides which dialog to show. Which
 * dialog depends on whether the group sums to zero and whether it is one guarantor's
 * offsetting-adjustment link. The dialog result decides whether to delete, which adjustments to
 * delete, and whether to open the allocate form afterwards.
 */
using System.Text;
using System.Windows.Forms;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.AllocateCreditBalances.Managers;
using Rallato.AccountAPI.Properties;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    public static class DeleteOffsettingAdjustmentsForm
    {
        public static void Launch(int offsettingAdjustmentId)
        {
            var launchedAllocateCreditBalanceForm = false;
            var manager                           = new OffsettingAdjustmentManager(offsettingAdjustmentId);
            var adjustmentsToDelete               = manager.AdjustmentsToDeleteView;
            DialogResult dialogResult;

            if (manager.OffsettingAdjustmentsEqualZero)
            {
                var form = new ZeroSumAdjustmentsWarningForm();

                // Only a zero-sum group that shares one guarantor and is an offsetting-adjustment
                // link gets the extra wording and checkbox. In that case a Yes result means the
                // user ticked the checkbox.
                if (manager.OffsettingAdjustmentsHaveSameGuar
                    && manager.AdjustmentLinkType == Common.EntityLinkType.OffsettingAdjustments)
                {
                    form.SetLablesToAllocateCreditBalances();
                    form.FillAdjustmentListView(manager.AdjustmentsToDeleteView);
                    dialogResult = form.ShowDialog();
                    launchedAllocateCreditBalanceForm = dialogResult == DialogResult.Yes;
                }
                else
                {
                    form.FillAdjustmentListView(manager.AdjustmentsToDeleteView);
                    dialogResult = form.ShowDialog();
                }
            }
            else
            {
                var form = new AdjustmentsNotZeroWarningForm();

                form.FillAdjustmentListView(manager.AdjustmentsToDeleteView);
                dialogResult = form.ShowDialog();

                if (dialogResult == DialogResult.Yes)
                {
                    // On Yes, only the rows the user selected are deleted. On OK, the full list
                    // from the manager is kept.
                    adjustmentsToDelete = form.SelectedAdjustments;
                }
            }

            // OK, None and Yes all delete. Cancel, or any other result, skips deletion and shows
            // the message below.
            if (dialogResult == DialogResult.OK || dialogResult is DialogResult.None or DialogResult.Yes)
            {
                manager.DeleteOffsettingAdjustments(adjustmentsToDelete);

                if (launchedAllocateCreditBalanceForm)
                {
                    // Runs after the deletion and passes the manager's list of adjustments to the
                    // allocate form.
                    AllocateCreditBalanceForm.Launch(manager.AdjustmentsToDeleteView);
                    return;
                }

                return;
            }

            MessageBox.Show("No Adjustments Were Deleted");
        }

        public static string GetDeleteWarningMessage()
        {
            return BuildDeleteOffsettingAdjustmentMessage();
        }

        /// <summary>
        /// Builds the header text, a blank line and the delete text from resources, each ending
        /// with a newline.
        /// </summary>
        public static string BuildDeleteOffsettingAdjustmentMessage()
        {
            var sb = new StringBuilder();

            sb.AppendLine(Resources.AdjustmentDialogHeaderOffsettingAdjustmentText);
            sb.AppendLine(string.Empty);
            sb.AppendLine(Resources.DeleteOffsettingAdjustmentText);

            return sb.ToString();
        }
    }
}
