/*
 * Holds the feature list the window binds to and turns item edits into DAO calls. A ListChanged
 * handler reacts to changes in IsOverrideUsed or IsOverrideEnabled. Refresh swaps in a new list
 * and moves the handler to it. ResetAll clears IsOverrideUsed on each item, and that reaches the
 * database through the same handler. FilterText hides items by name prefix.
 */
using Rallato.Common.Forms;
using Rallato.PORep.Misc;
using Brivino.Gui.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;

namespace FeatureFlipperOverride
{
    public interface IFeatureFlipperOverrideViewModel
    {
        BindingList<FeatureOverrideItem> FeatureList { get; set; }
        ICommand ResetCommand { get; }
        ICommand RefreshCommand { get; }
        string FilterText { get; set; }
    }

    public class FeatureFlipperOverrideViewModel : BaseViewModel, IFeatureFlipperOverrideViewModel
    {
        private readonly IFeatureFlipperOverrideDao dao;
        private readonly IMessageProvider messageProvider;
        private ICommand resetCommand;
        private ICommand refreshCommand;

        public BindingList<FeatureOverrideItem> FeatureList { get; set; }

        public ICommand ResetCommand { get { return resetCommand ?? (resetCommand = CommandFactory.Make(ResetAll)); } }
        public ICommand RefreshCommand { get { return refreshCommand ?? (refreshCommand = CommandFactory.Make(Refresh)); } }

        private string filterText = String.Empty;
        public string FilterText
        {
            get { return filterText; }
            set
            {
                // Input is trimmed first, so ' abc ' and 'abc' count as equal and raise no
                // notification or refilter.
                var newFilterTextValue = value.Trim();
                if (filterText == newFilterTextValue)
                    return;
                filterText = newFilterTextValue;

                // inform UI
                NotifyPropertyChanged(nameof(FilterText));
                ProcessFilter();
            }
        }

        /// <summary>
        /// Fills two fixed sample items and has no DAO; the ListChanged handler is not attached, so
        /// edits to these items write nothing.
        /// </summary>
        public FeatureFlipperOverrideViewModel() : base(null) {
            FeatureList = new BindingList<FeatureOverrideItem>()
            {
                new FeatureOverrideItem { FeatureName = "Sample", IsDefaultEnabled = true, IsOverrideEnabled = false, IsOverrideUsed = false},
                new FeatureOverrideItem { FeatureName = "SampleOverride", IsDefaultEnabled = false, IsOverrideEnabled = true, IsOverrideUsed = true}
            };
        }

        public FeatureFlipperOverrideViewModel(IInvoker invoker, IFeatureFlipperOverrideDao dao, IMessageProvider messageProvider)
            : base(invoker)
        {
            this.dao = dao;
            this.messageProvider = messageProvider;
            FeatureList = new BindingList<FeatureOverrideItem>();
            FeatureList.ListChanged += FeatureList_ListChanged;
            // Loads the list at once; Refresh first detaches the handler from the empty list
            // attached above.
            Refresh();
        }

        private void FeatureList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                var feature = (sender as BindingList<FeatureOverrideItem>)[e.NewIndex];
                // BindingList reports item property changes as ItemChanged with that property's
                // descriptor; the name picks the action, so one change triggers at most one
                // branch.
                if (e.PropertyDescriptor.Name == "IsOverrideUsed")
                {
                    ProcessOverrideUsed(feature);
                }
                if (e.PropertyDescriptor.Name == "IsOverrideEnabled")
                {
                    ProcessOverrideEnabled(feature);
                }
            }
        }
        /// <summary>
        /// Writes the item's current enabled value, calling Enable for true and Disable for false;
        /// it does not look at IsOverrideUsed.
        /// </summary>
        private void ProcessOverrideEnabled(FeatureOverrideItem item)
        {
            if (item.IsOverrideEnabled)
            {
                dao.Enable(item.FeatureName);
            }
            else
            {
                dao.Disable(item.FeatureName);
            }
        }

        /// <summary>
        /// Turning the override on writes the stored enabled value, so an item with
        /// IsOverrideEnabled true calls Enable; turning it off calls Reset.
        /// </summary>
        private void ProcessOverrideUsed(FeatureOverrideItem item)
        {
            if (item.IsOverrideUsed)
            {
                ProcessOverrideEnabled(item);
            }
            else
            {
                dao.Reset(item.FeatureName);
            }
        }

        private void Refresh()
        {
            // Detaching from the old list keeps its later changes from reaching the DAO. The new
            // items are built through fields, so they raise nothing before the handler is
            // reattached.
            FeatureList.ListChanged -= FeatureList_ListChanged;
            FeatureList = dao.Refresh();
            NotifyPropertyChanged(nameof(FeatureList));
            FeatureList.ListChanged += FeatureList_ListChanged;
        }

        protected void ResetToDefault(string featureName)
        {
            try
            {
                // Only the first item with this name is changed. When none matches, First throws
                // InvalidOperationException and a warning is shown. Items already false raise no
                // change, so no Reset is sent for them.
                FeatureList.First(f => f.FeatureName == featureName).IsOverrideUsed = false;
            }
            catch (InvalidOperationException)
            {
                messageProvider.Show(GetInvalidFeatureMessageDetails(featureName));
                return;
            }
        }

        public void ResetAll()
        {
            var msgResult = messageProvider.Show(GetResetAllConfirmationDetails());
            // Any answer other than Yes leaves every item untouched.
            if (msgResult != DialogResult.Yes)
                return;

            foreach (var feature in FeatureList)
            {
                ResetToDefault(feature.FeatureName);
            }
        }

        private void ProcessFilter()
        {
            foreach (var feature in FeatureList)
            {
                FilterFeaturesBasedOnNameStartingWithFeatureText(feature);
            }
        }

        private void FilterFeaturesBasedOnNameStartingWithFeatureText(FeatureOverrideItem feature)
        {
            // An item is hidden unless its name starts with the filter, ignoring case. For
            // example, filter 'samp' keeps 'SampleOverride' (index 0) and hides 'MySample' (index
            // 2). An empty filter gives index 0, so nothing is hidden.
            feature.IsFilteredOut = feature.FeatureName.IndexOf(FilterText, 0, StringComparison.OrdinalIgnoreCase) != 0;
        }

        protected static MessageDetails GetInvalidFeatureMessageDetails(string featureName)
        {
            return new MessageDetails()
            {
                Buttons = MessageBoxButtons.OK,
                Icon = MessageBoxIcon.Warning,
                Title = "Invalid Feature",
                Text = $"{featureName} is not a valid feature"
            };
        }

        protected static MessageDetails GetResetAllConfirmationDetails()
        {
            return new MessageDetails()
            {
                Buttons = MessageBoxButtons.YesNo,
                Icon = MessageBoxIcon.Warning,
                Title = "Reset All Overrides",
                Text = "This will reset all features to default.  Continue?"
            };
        }
    }
}
