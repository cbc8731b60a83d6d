/*
 * Holds one active filter entry: a label, an optional command in Action, and the object the filter
 * stands for, each stored through BaseViewModel.SetValue.
 */
using System.Windows.Input;
using Rallato.Controls.WPF.MVVM;

namespace Rallato.Controls.WPF.Shared.ViewModels
{
    public class ActiveFilterItemViewModel : BaseViewModel
    {
        private string _label;
        private ICommand _action;
        private object _filterItem;

        public ActiveFilterItemViewModel(string label, object filter)
        {
            Label = label;
            FilterItem = filter;
        }

        /// <summary>
        /// Uses the label itself as the filter item when no separate object is given.
        /// </summary>
        public ActiveFilterItemViewModel(string label)
        {
            Label = label;
            FilterItem = label;
        }

        public string Label
        {
            get { return _label; }
            set { this.SetValue(ref _label, value, nameof(Label)); }
        }

        public ICommand Action
        {
            get { return _action; }
            set { this.SetValue(ref _action, value, nameof(Action)); }
        }

        public object FilterItem
        {
            get { return _filterItem; }
            set { this.SetValue(ref _filterItem, value, nameof(FilterItem)); }
        }
    }
}
