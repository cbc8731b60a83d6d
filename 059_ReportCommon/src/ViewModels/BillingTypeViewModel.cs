/*
 * Wraps a BillingType for display in a selectable list. The constructor copies its Description
 * into Title and its Id into Id, and keeps the model itself. IsSelected tracks the user's choice.
 */
using Report.Common.Services;
using Report.Common.Models;

using Rallato.Controls.WPF.MVVM;

namespace Report.Common.ViewModels
{
    public class BillingTypeViewModel : BaseViewModel,IHaveIdProperty
    {
        private string _title;
        private bool _isSelected;
        private byte _id;

        public BillingTypeViewModel(BillingType billingType)
        {
            Title = billingType.Description;
            Id = billingType.Id;
            this.BillingType = billingType;
        }

        public BillingType BillingType { get; private set; }

        public string Title
        {
            get { return _title; }
            set { SetValue(ref _title, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetValue(ref _isSelected, value); }
        }


        public byte Id
        {
            get { return _id; }
            set { SetValue(ref _id, value); }
        }

        /// <summary>
        /// Explicit interface member that exposes the byte Id as decimal text, so Id 7 reads as
        /// "7".
        /// </summary>
        string IHaveIdProperty.Id
        {
            get { return Id.ToString(); }
        }
    }
}
