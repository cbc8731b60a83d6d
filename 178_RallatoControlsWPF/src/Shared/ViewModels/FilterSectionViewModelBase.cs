using Rallato.Common.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallato.Controls.WPF.Shared.ViewModels
{
    public abstract class FilterSectionViewModelBase :MVVM.BaseViewModel
    {
        public abstract void SetupFilters(object data, bool preserveFilters = false);
        public FilterSectionViewModelBase()
        {
            StaticFiltersDictionary = new Dictionary<string, FilterItemViewModel>();
            Filters = new ObservableCollection<FilterItemViewModel>();
        }

        /// <summary>
        /// List of all filters available to see based on selected doc/project type.
        /// </summary>
        public ObservableCollection<FilterItemViewModel> Filters { get; }

        /// <summary>
        /// Regular filters come before static ones, so active filter tags are listed in that order.
        /// </summary>
        public virtual IEnumerable<FilterItemViewModel> SelectedFilters => Filters.Where(f => f.IsSelected).Concat(StaticFilters.Where(f => f.IsSelected));

        /// <summary>
        /// Builds a fresh read-only snapshot on each access, so callers never see later dictionary
        /// changes through it.
        /// </summary>
        public virtual IReadOnlyCollection<FilterItemViewModel> StaticFilters =>
            StaticFiltersDictionary.Select(f => f.Value).ToList().AsReadOnly();

        public virtual bool IsChanged =>
            StaticFilters.Any(f => f.IsChanged) || Filters.Any(f => f.IsChanged);

        protected Dictionary<string, FilterItemViewModel> StaticFiltersDictionary { get; private set;  }

        /// <summary>
        /// Resets IsChanged for all filter items in the section.
        /// </summary>
        public virtual void ResetIsChanged()
        {
            StaticFilters.ToList().ForEach(f => f.ResetIsChanged());
            Filters.ToList().ForEach(f => f.ResetIsChanged());
        }

        /// <summary>
        /// Resets IsSelected for all filter items in the section.
        /// </summary>
        public virtual void ResetIsSelected()
        {
            // Static filters are left selected here, so a clear-all keeps any static filter choice
            // while regular filters are dropped.
            Filters.ToList().ForEach(f => f.IsSelected = false);
        }
    }
}
