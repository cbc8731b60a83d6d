/*
 * Generic base for grid setup pages. It creates an empty GridData collection at construction for
 * subclasses to fill and change, and tracks the selected row with change notification. It always
 * reports a successful save and sets a label depending on IsProviderOrOperatory.
 */
using System.Collections.ObjectModel;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// base class for gridview setup page
    /// </summary>
    public abstract class GridPageViewModelBase<T> : PageViewModelBase
    {
        public ObservableCollection<T> GridData { get; protected set; }

        private T _selectedItem;
        public T SelectedItem
        {
            get => _selectedItem;

            set
            {
                // The notification is raised on every set, even when the same item is assigned
                // again.
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public GridPageViewModelBase()
        {
            GridData = new ObservableCollection<T>();
        }

        public override bool SaveData()
        {
            return true;
        }

        public override void SetText()
        {
            if (IsProviderOrOperatory)
            {
                LabelText = "To add a new appointment book view, click the New button.";
            }
            else
            {
                LabelText = "There are no operatories or providers for creating 'New' View.";
            }
        }
    }
}
