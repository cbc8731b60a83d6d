/*
 * Backs a dialog that splits a carrier's providers into participating and non-participating lists.
 * The move methods shift providers between the two lists, UpdateBtns turns selection counts into
 * enabled states for the four move buttons, and SaveCommand sends the carrier id, the
 * uses-participating flag and the participating list to a save controller, then closes the view.
 * The caller must assign both lists before any move method runs, because the constructor leaves
 * them unset.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.ViewModels
{
    public class ParticipatingProviderViewModel : BaseViewModel
    {
        /// <summary>
        /// Each flag below backs a property whose setter raises a change notification only when the
        /// value actually changes.
        /// </summary>
        private bool _usesParticipatingProviders;
        private bool _addButton;
        private bool _removeButton;
        private bool _addAllButton;
        private bool _removeAllButton;
        private ICommand _saveCommand;

        public bool UsesParticipatingProviders
        {
            get { return _usesParticipatingProviders; }
            set
            {
                if (_usesParticipatingProviders != value)
                {
                    _usesParticipatingProviders = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public int CarrierId { get; set; }

        public bool AddButton
        {
            get { return _addButton; }
            set
            {
                if (_addButton != value)
                {
                    _addButton = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool RemoveButton
        {
            get { return _removeButton; }
            set
            {
                if (_removeButton != value)
                {
                    _removeButton = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool AddAllButton
        {
            get { return _addAllButton; }
            set
            {
                if (_addAllButton != value)
                {
                    _addAllButton = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool RemoveAllButton
        {
            get { return _removeAllButton; }
            set
            {
                if (_removeAllButton != value)
                {
                    _removeAllButton = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// These are plain lists, so moving providers changes their contents without raising any
        /// property change notification.
        /// </summary>
        public List<ParticipatingProvider> ParticipatingProviders { get; set; }
        public List<ParticipatingProvider> NonParticipatingProviders { get; set; }

        public ParticipatingProviderViewModel(IInvoker invoker)
            : base(invoker)
        {
            
        }

        public ICommand SaveCommand
        {
            // The command is built on first access and cached, so every later read returns the
            // same instance; its parameter is the view to close.
            get { return _saveCommand ?? (_saveCommand = CommandFactory.Make<IClosable>(Save)); }
        }

        /// <summary>
        /// Saving runs before closing, so if the controller throws, the view stays open.
        /// </summary>
        private void Save(IClosable view)
        {
            SaveParticipatingProvidersController.Factory.Make().Execute(CarrierId, UsesParticipatingProviders, ParticipatingProviders);
            view.CloseView();
        }

        /// <summary>
        /// Each provider is appended to the participating list and its first equal entry is removed
        /// from the other list; a provider that is not in that list is still added.
        /// </summary>
        public void AddParticipatingProviders(List<ParticipatingProvider> providers)
        {
            foreach (ParticipatingProvider provider in providers)
            {
                ParticipatingProviders.Add(provider);
                NonParticipatingProviders.Remove(provider);
            }
        }

        public void RemoveParticipatingProvider(List<ParticipatingProvider> providers)
        {
            foreach (ParticipatingProvider provider in providers)
            {
                ParticipatingProviders.Remove(provider);
                NonParticipatingProviders.Add(provider);
            }
        }

        /// <summary>
        /// Copies every participating provider to the end of the non-participating list, then
        /// empties the participating list; clearing after the loop avoids changing the list being
        /// enumerated.
        /// </summary>
        public void RemoveAllProviders()
        {
            foreach (ParticipatingProvider provider in ParticipatingProviders)
            {
                NonParticipatingProviders.Add(provider);
            }
            ParticipatingProviders.Clear();
        }

        /// <summary>
        /// Mirrors RemoveAllProviders in the opposite direction.
        /// </summary>
        public void AddAllProviders()
        {
            foreach (ParticipatingProvider provider in NonParticipatingProviders)
            {
                ParticipatingProviders.Add(provider);
            }
            NonParticipatingProviders.Clear();

        }
        /// <summary>
        /// Example: with the box checked, 2 non-participating selected, 0 participating selected, 5
        /// non-participating and 0 participating in total, Add and AddAll are enabled while Remove
        /// and RemoveAll are disabled.
        /// </summary>
        public void UpdateBtns(int selectedNonParticipating, int selectedParticipating, int allSelectedNonParticipating, int allSelectedParticipating,
            bool usesParticipatingProviderChecked)
        {
            UsesParticipatingProviders = usesParticipatingProviderChecked;
            if (usesParticipatingProviderChecked)
            {
                AddButton = selectedNonParticipating > 0;
                RemoveButton = selectedParticipating > 0;
                AddAllButton = allSelectedNonParticipating > 0;
                RemoveAllButton = allSelectedParticipating > 0;
            }
            else
            {
                AddButton = false;
                RemoveButton = false;
                AddAllButton = false;
                RemoveAllButton = false;
            }
        }
    }
}
