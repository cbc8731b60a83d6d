/*
 * Lets the user move providers between a non-participating list and a participating list for a
 * plan, then save the choice. Each move handler calls the view model, reloads both lists from the
 * view model's ParticipatingProviders and NonParticipatingProviders collections, and then calls
 * UpdateBtns; only Add and Remove pass the selected rows. Button enablement comes from view model
 * properties that Bind attaches to each button, and UpdateBtns feeds the view model the counts it
 * needs to set them. The checkbox is bound to UsesParticipatingProviders, which also drives
 * whether both lists are enabled.
 */
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Gui.Mvvm;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsuranceCoverage.Views
{
    public partial class ParticipatingProvidersView : 
        BaseView<ParticipatingProviderViewModel>, 
        IParticipatingProviderView, 
        IView<ParticipatingProviderViewModel>, 
        IViewable<ParticipatingProviderViewModel>, 
        IClosable, 
        IInvoker
    {
        /// <summary>
        /// The right-click and sorting setup must run after InitializeComponent, because it needs
        /// the list controls and their columns to exist; the designer turns command menus on, and
        /// these calls turn them off again.
        /// </summary>
        public ParticipatingProvidersView()
        {
            InitializeComponent();
            TurnOffColumnHeaderMenuOnRightClick(participatingWelvavelControl);
            TurnOffColumnHeaderMenuOnRightClick(nonParticipatingWelvavelControl);
            SetSortingForProviderList(participatingWelvavelControl);
            SetSortingForProviderList(nonParticipatingWelvavelControl);
        }

        private void cancelButton_Click(object sender, EventArgs e) => Close();

        private void addButton_Click(object sender, EventArgs e)
        {
            // The selected rows are copied into a typed list before the view model changes the
            // collections; the cast assumes every row object is a ParticipatingProvider.
            List<ParticipatingProvider> participatingProviders = new List<ParticipatingProvider>();
            foreach (object selectedObject in nonParticipatingWelvavelControl.SelectedObjects)
                participatingProviders.Add((ParticipatingProvider) selectedObject);
            ViewModel.AddParticipatingProviders(participatingProviders);
            // Both lists are reloaded because a move changes membership on both sides.
            participatingWelvavelControl.SetObjects((IEnumerable) ViewModel.ParticipatingProviders);
            nonParticipatingWelvavelControl.SetObjects((IEnumerable) ViewModel.NonParticipatingProviders);
            UpdateBtns();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Same pattern as Add, but the selection is taken from the participating list.
            List<ParticipatingProvider> participatingProviders = new List<ParticipatingProvider>();
            foreach (object selectedObject in participatingWelvavelControl.SelectedObjects)
                participatingProviders.Add((ParticipatingProvider) selectedObject);
            ViewModel.RemoveParticipatingProvider(participatingProviders);
            participatingWelvavelControl.SetObjects((IEnumerable) ViewModel.ParticipatingProviders);
            nonParticipatingWelvavelControl.SetObjects((IEnumerable) ViewModel.NonParticipatingProviders);
            UpdateBtns();
        }

        private void removeAllButton_Click(object sender, EventArgs e)
        {
            // Needs no selection, so the view model moves every provider by itself before both
            // lists are reloaded.
            ViewModel.RemoveAllProviders();
            participatingWelvavelControl.SetObjects((IEnumerable) ViewModel.ParticipatingProviders);
            nonParticipatingWelvavelControl.SetObjects((IEnumerable) ViewModel.NonParticipatingProviders);
            UpdateBtns();
        }

        private void addAllButton_Click(object sender, EventArgs e)
        {
            ViewModel.AddAllProviders();
            participatingWelvavelControl.SetObjects((IEnumerable) ViewModel.ParticipatingProviders);
            nonParticipatingWelvavelControl.SetObjects((IEnumerable) ViewModel.NonParticipatingProviders);
            UpdateBtns();
        }

        /// <summary>
        /// Arguments go in this order: selected count on the non-participating side, selected count
        /// on the participating side, total rows on each side in the same order, then the checkbox
        /// state; it must run after any reload so the counts reflect the new lists.
        /// </summary>
        private void UpdateBtns() => 
            ViewModel
                .UpdateBtns(
                    nonParticipatingWelvavelControl.SelectedObjects.Count, 
                    participatingWelvavelControl.SelectedObjects.Count, 
                    nonParticipatingWelvavelControl.GetItemCount(), 
                    participatingWelvavelControl.GetItemCount(), 
                    participationAppliesCB.Checked);

        /// <summary>
        /// A selection change alters which move buttons apply, so their states are recomputed.
        /// </summary>
        private void participatingWelvavelControl_SelectedIndexChanged(object sender, EventArgs e) => UpdateBtns();

        private void nonParticipatingWelvavelControl_SelectedIndexChanged(object sender, EventArgs e) => UpdateBtns();

        /// <summary>
        /// The lists are filled here from the view model rather than in the constructor, and
        /// UpdateBtns runs once so the buttons start in a state that matches the loaded data.
        /// </summary>
        private void ParticipatingProvidersView_Load(object sender, EventArgs e)
        {
            participatingWelvavelControl.SetObjects((IEnumerable) ViewModel.ParticipatingProviders);
            nonParticipatingWelvavelControl.SetObjects((IEnumerable) ViewModel.NonParticipatingProviders);
            UpdateBtns();
            // The designer binds the search bar only to the participating list; this also binds it
            // to the non-participating list.
            searchBar.AddAdditionalBoundControl(nonParticipatingWelvavelControl);
        }

        /// <summary>
        /// The view itself is passed as the command parameter.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e) => 
            ViewModel.SaveCommand.Execute((object) this);

        /// <summary>
        /// The checkbox state is one of UpdateBtns' inputs, so each toggle recomputes the button
        /// states.
        /// </summary>
        private void participationAppliesCB_CheckedChanged(object sender, EventArgs e) => UpdateBtns();

        protected override void Bind()
        {
            // OnPropertyChanged pushes each toggle to the view model at once, and both lists'
            // Enabled follow the same property.
            BindingHelper.CreateBinding(participationAppliesCB.DataBindings, "Checked", (object) ViewModel, "UsesParticipatingProviders", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(((Control) participatingWelvavelControl).DataBindings, "Enabled", (object) ViewModel, "UsesParticipatingProviders", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(((Control) nonParticipatingWelvavelControl).DataBindings, "Enabled", (object) ViewModel, "UsesParticipatingProviders", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(addButton.DataBindings, "Enabled", (object) ViewModel, "AddButton", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(removeButton.DataBindings, "Enabled", (object) ViewModel, "RemoveButton", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(addAllButton.DataBindings, "Enabled", (object) ViewModel, "AddAllButton", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(removeAllButton.DataBindings, "Enabled", (object) ViewModel, "RemoveAllButton", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Clears every right-click option, including column selection, on the given list.
        /// </summary>
        private void TurnOffColumnHeaderMenuOnRightClick(WelvavelControl davControl)
        {
            davControl.ShowFilterMenuOnRightClick = false;
            davControl.ShowCommandMenuOnRightClick = false;
            davControl.SelectColumnsOnRightClick = false;
            davControl.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
        }

        private void SetSortingForProviderList(WelvavelControl davControl)
        {
            // The first displayed column becomes the default sort column; this relies on the
            // designer having added columns.
            davControl.PrimarySortColumn = davControl.ColumnsInDisplayOrder[0];
            // On each sort request, the list's item sorter is replaced by a ProviderSorterByActive
            // built for the requested column and order.
            davControl.CustomSorter = (SortDelegate) ((column, order) => 
            {
                davControl.ListViewItemSorter = new ProviderSorterByActive(column, order);
            });
        }
    }
}
