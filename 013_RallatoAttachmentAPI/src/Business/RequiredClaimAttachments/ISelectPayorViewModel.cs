using System.Collections.Generic;
using Pelnero.Common.Entities;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    /// <summary>
    /// Model contract for the payor selection dialog.
    /// </summary>
    public interface ISelectPayorViewModel
    {
        /// <summary>
        /// Result of the payor selection dialog
        /// </summary>
        DialogResult DialogResult { get; set; }

        /// <summary>
        /// Selected Payor
        /// </summary>
        Payor SelectedPayor { get; set; }

        /// <summary>
        /// List of Payors from which to choose
        /// </summary>
        List<Payor> PayorList { get; }

        /// <summary>
        /// Determines if a valid payor has been selected
        /// </summary>
        bool Valid { get; }

    }
}
