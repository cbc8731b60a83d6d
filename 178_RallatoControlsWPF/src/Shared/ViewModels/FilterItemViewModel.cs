/*
 * Represents one selectable filter option with a label, a tag label initialised from it, a fixed
 * filter object and an IsChanged flag. IsChanged records whether IsSelected was assigned since
 * construction or since the last ResetIsChanged.
 */
using System;
using Rallato.Controls.WPF.MVVM;

namespace Rallato.Controls.WPF.Shared.ViewModels
{
    public class FilterItemViewModel : BaseViewModel
    {
        public FilterItemViewModel(string label, bool isSelected, object filterObject)
        {
            Label = label;
            TagLabel = label;
            IsSelected = isSelected;
            FilterObject = filterObject;
            // Needed because assigning IsSelected above has already set IsChanged to true.
            IsChanged = false;
        }

        public object FilterObject { get; }
        public bool IsChanged { get; private set; }

        private string _tagLabel;
        public string TagLabel
        {
            get { return _tagLabel; }
            set { this.SetValue(ref this._tagLabel, value, nameof(TagLabel)); }
        }

        public event EventHandler<EventArgs> IsSelectedChanged;

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Every assignment, even of the current value, marks IsChanged and raises
            // IsSelectedChanged.
            set
            {
                SetValue(ref _isSelected, value, nameof(IsSelected));
                IsChanged = true;
                IsSelectedChanged?.Invoke(this, new EventArgs());
            }
        }

        private string _label;
        public string Label
        {
            get { return _label; }
            set { SetValue(ref _label, value, nameof(Label)); }
        }

        public void ResetIsChanged()
        {
            IsChanged = false;
        }
    }
}
