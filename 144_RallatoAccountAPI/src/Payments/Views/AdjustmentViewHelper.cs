/*
 * Builds the confirmation texts for offsetting adjustments in an adjustment view from a header, an
 * optional note about archived patients and a closing line, all taken from resources. The archived
 * note is added only when the patient selected in the view's split selector is archived, and it is
 * left out when nothing is selected. Blank lines separate the parts, and the two builders differ
 * only in their closing line.
 */
using System.Text;
using Rallato.AccountAPI.Properties;

namespace Rallato.AccountAPI.Payments.Views
{
    internal class AdjustmentViewHelper
    {
        private readonly IEnterAdjustmentView _view;
        public AdjustmentViewHelper(IEnterAdjustmentView view)
        {
            _view = view;
        }

        public string BuildOffsettingAdjustmentMessage()
        {
            var sb = new StringBuilder();
            sb.AppendLine(Resources.AdjustmentDialogHeaderOffsettingAdjustmentText);

            // A null selection counts as not archived; pseudo-rows are never archived.
            if (_view.SplitAllocationSelectionView.SelectedFamilyMember?.IsArchived ?? false) 
            {
                sb.AppendLine(string.Empty);
                sb.AppendLine(Resources.AdjustmentDialogArchivedPatientOffsettingAdjustmentText);
            }
            
            sb.AppendLine(string.Empty);
            sb.AppendLine(Resources.AdjustmentDialogOffsettingAdjustmentText);

            return sb.ToString();
        }

        public string BuildDeleteOffsettingAdjustmentMessage()
        {
            var sb = new StringBuilder();
            sb.AppendLine(Resources.AdjustmentDialogHeaderOffsettingAdjustmentText);

            if (_view.SplitAllocationSelectionView.SelectedFamilyMember?.IsArchived ?? false)
            {
                sb.AppendLine(string.Empty);
                sb.AppendLine(Resources.AdjustmentDialogArchivedPatientOffsettingAdjustmentText);
            }

            sb.AppendLine(string.Empty);
            // The only difference from BuildOffsettingAdjustmentMessage is this closing resource
            // text.
            sb.AppendLine(Resources.DeleteOffsettingAdjustmentText);

            return sb.ToString();
        }
    }
}
