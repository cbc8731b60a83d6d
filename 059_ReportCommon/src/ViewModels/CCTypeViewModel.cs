using System;
using Rallato.Controls.WPF.MVVM;
using Report.Common.Models;

namespace Report.Common.ViewModels
{
    /// <summary>CC type View Model class.</summary>
    public class CCTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// Selection state of one card type, watched by CCSelectionViewModel to keep at least one
        /// type selected.
        /// </summary>
        private bool _isSelected;
        private string _type;
        private short _id;

        /// <summary>Initializes a new instance of the <see cref="CCTypeViewModel" /> class.</summary>
        /// <param name="ccType">CC type object</param>
        public CCTypeViewModel(CCType ccType)
        {
            // A null model is rejected here because Name and Id are copied at once.
            if (ccType == null)
            {
                throw new ArgumentNullException(nameof(ccType));
            }

            this.Type = ccType.Name;
            // Id is short to match the Ids that CCSelectionViewModel saves to and reads from
            // themes.
            this.Id = ccType.Id;
        }

        /// <summary>Gets or sets a value indicating whether this instance is selected.</summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetValue(ref _isSelected, value); }
        }

        /// <summary>Gets or sets the type name.</summary>
        /// <value>The type name.</value>
        public string Type
        {
            get { return _type; }
            set { SetValue(ref _type, value); }
        }

        /// <summary>Gets or sets the Id.</summary>
        /// <value>The Id.</value>
        public short Id
        {
            get { return _id; }
            set { SetValue(ref _id, value); }
        }
    }
}
