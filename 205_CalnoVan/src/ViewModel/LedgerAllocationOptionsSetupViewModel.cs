/*
 * Wizard page that drives a set of IViewInteractionAware objects instead of a native window:
 * loading starts an interaction on each, saving finishes each with DialogResult.OK, and undo
 * restarts them by loading again. Nothing is written to the shared setup model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;
using Rallato.Common;
using Rallato.Common.MVPCore;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Class object that lauches the Ledger Allocation Options Setup
    /// </summary>
    public class LedgerAllocationOptionsSetupViewModel : PageViewModelBase, IUndoPageViewModel
    {
        private readonly List<IViewInteractionAware> _interactionAwareObjects;
        /// <summary>
        /// Backs ErrorProvider; only LoadDataImplementation sets it, always to Collapsed.
        /// </summary>
        private Visibility _errorProvider;

        /// <summary>
        /// initializes LedgerAllocationOptionsSetupViewModel object with IViewInteractionAware object list parameter
        /// </summary>
        public LedgerAllocationOptionsSetupViewModel(IEnumerable<IViewInteractionAware> interactionAwareObjects)
        {
            // A null sequence gives an empty list, so load and save then do nothing.
            _interactionAwareObjects = new List<IViewInteractionAware>();

            if (interactionAwareObjects != null)
            {
                _interactionAwareObjects.AddRange(interactionAwareObjects);
            }
        }

        /// <summary>
        /// Error provider visibility.
        /// </summary>
        public Visibility ErrorProvider
        {
            get { return _errorProvider; }
            private set
            {
                _errorProvider = value;
                RaisePropertyChanged("ErrorProvider");
            }
        }

        /// <summary>
        /// Undoes the setup.
        /// </summary>
        public ICommand UndoSetupCommand
        {
            // Undo reloads, which restarts the interaction on every object and hides the error
            // marker.
            get { return new RelayCommand(LoadDataImplementation); }
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <returns></returns>
        public override bool SaveData()
        {
            try
            {
                // ForEach stops at the first object that throws, so later ones are not finished;
                // the false result keeps the wizard on this page, since ChangePage moves on only
                // after a successful save.
                _interactionAwareObjects.ForEach(v => v.OnInteractionFinished(DialogResult.OK));
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Allocation Options Setup: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Nothing
        /// </summary>
        public override void SetupData(PelneroSetupModel setupModel)
        {
        }

        /// <summary>
        /// Loads the LedgerAllocationOptionsSetupViewModel data
        /// </summary>
        protected override void LoadDataImplementation()
        {
            _interactionAwareObjects.ForEach(v => v.OnInteractionStart());
            ErrorProvider = Visibility.Collapsed;
        }
    }
}
