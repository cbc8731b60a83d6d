/*
 * Backs the Moneris merchant settings screen. It exposes the store ID, the API token and the list
 * of paired serial numbers and ECR IDs from a MonerisSettingsModel for binding. User commands
 * become calls on the manage device, save, remove account and unlink controllers, each obtained
 * through its static factory, and their results decide how the store ID lock, the invalid settings
 * highlight and the bound pair list change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;
using Brivino.Pos.Moneris.Core.RemoveMonerisAccount;
using Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class MonerisMerchantSettingsViewModel : BaseViewModel, IMerchantSettingsViewModel
    {
        private readonly MonerisSettingsModel settingsModel;
        /// <summary>
        /// While true, the StoreId setter ignores new values.
        /// </summary>
        private bool lockStoreId;
        private bool highlightInvalidMonerisAccountSettings;

        private ICommand manageConnectedDeviceCommand;
        private ICommand saveCommand;
        private ICommand removeMonerisAccountCommand;
        private ICommand removeEcrIdCommand;

        /// <summary>
        /// Wraps the model's own pair list instead of copying it, so adding, clearing or removing
        /// here changes settingsModel.EcrIdAndSerialNumberPairs as well.
        /// </summary>
        public BindingList<SerialNumberEcrIdPair> EcrIdAndSerialNumberPairs { get; set; }

        public MonerisMerchantSettingsViewModel(IInvoker invoker, MonerisSettingsModel settingsModel) : base(invoker)
        {
            this.settingsModel = settingsModel;
            // A model that arrives with a store ID starts locked, so that ID cannot be edited
            // until the account is removed.
            LockStoreId = !string.IsNullOrEmpty(settingsModel.StoreId);
            EcrIdAndSerialNumberPairs =
                new BindingList<SerialNumberEcrIdPair>(settingsModel.EcrIdAndSerialNumberPairs);
        }

        public IMerchantSettingsModel GetSettingsModel()
        {
            return settingsModel;
        }

        public string StoreId
        {
            get => settingsModel.StoreId;
            set
            {
                // Writes are dropped silently while the store ID is locked, and setting the same
                // value raises no notifications. StoreIdIsValid is notified too because it is
                // computed from the store ID.
                if (!LockStoreId && settingsModel.StoreId != value)
                {
                    settingsModel.StoreId = value;
                    NotifyPropertyChanged("StoreId");
                    NotifyPropertyChanged("StoreIdIsValid");
                }
            }
        }

        public bool LockStoreId
        {
            get => lockStoreId;
            private set
            {
                if (lockStoreId != value)
                {
                    lockStoreId = value;
                    NotifyPropertyChanged("LockStoreId");
                }
            }
        }

        public string ApiToken
        {
            get => settingsModel.ApiToken;
            set
            {
                if (settingsModel.ApiToken != value)
                {
                    settingsModel.ApiToken = value;
                    NotifyPropertyChanged("ApiToken");
                    NotifyPropertyChanged("ApiTokenIsValid");
                }
            }
        }

        public bool StoreIdIsValid
        {
            get => !string.IsNullOrEmpty(settingsModel.StoreId);
        }

        public bool ApiTokenIsValid
        {
            get => !string.IsNullOrEmpty(settingsModel.ApiToken);
        }

        public bool AreSettingsValid()
        {
            return StoreIdIsValid && ApiTokenIsValid;
        }

        /// <summary>
        /// A stored flag only: it is not computed from the store ID or API token and raises no
        /// change notification.
        /// </summary>
        public bool AreMerchantSettingsValid { get; set; }

        public bool HighlightInvalidMonerisAccountSettings
        {
            get => highlightInvalidMonerisAccountSettings;
            set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                highlightInvalidMonerisAccountSettings = value;
                NotifyPropertyChanged("HighlightInvalidMonerisAccountSettings");
            }
        }

        public ICommand ManageConnectedDeviceCommand
        {
            // Each command is created on first access and cached, so bindings always get the same
            // instance.
            get { return manageConnectedDeviceCommand ?? (manageConnectedDeviceCommand = CommandFactory.Make(ManageConnectedDevice)); }
        }

        private void ManageConnectedDevice()
        {
            var manageConnectedDeviceResult =
                ManageConnectedDeviceController.Factory.Make().Execute(StoreId, ApiToken);
            // A missing store ID or API token turns the highlight on. Success clears the
            // highlight, locks the store ID and replaces the pair list. A cancelled run changes
            // nothing.
            if (manageConnectedDeviceResult.Error == ManageConnectedDeviceResult.ErrorCode.ValidationError)
            {
                HighlightInvalidMonerisAccountSettings = true;
            }
            else if (manageConnectedDeviceResult.Error == ManageConnectedDeviceResult.ErrorCode.NoError)
            {
                HighlightInvalidMonerisAccountSettings = false;
                LockStoreId = true;
                UpdateEcrIdAndSerialNumberPairs(manageConnectedDeviceResult.SerialNumberEcrIdPairs);
            }
        }

        public ICommand SaveCommand
        {
            get { return saveCommand ?? (saveCommand = CommandFactory.Make(Save)); }
        }

        private void Save()
        {
            ValidateAndSaveMerchantSettingsController.Factory.Make().Execute(settingsModel);
            // Highlighting is switched on after the save attempt whatever its outcome.
            ShowHighlightingOfInvalidSettings = true;
        }

        private void UpdateEcrIdAndSerialNumberPairs(IEnumerable<SerialNumberEcrIdPair> serialNumberEcrIdPairs)
        {
            // Change events are switched off while the list is rebuilt, and ResetBindings then
            // raises a single reset instead of one event per cleared or added item.
            EcrIdAndSerialNumberPairs.RaiseListChangedEvents = false;
            EcrIdAndSerialNumberPairs.Clear();
            foreach (var pair in serialNumberEcrIdPairs)
            {
                EcrIdAndSerialNumberPairs.Add(pair);
            }
            EcrIdAndSerialNumberPairs.RaiseListChangedEvents = true;
            EcrIdAndSerialNumberPairs.ResetBindings();
        }

        public ICommand RemoveMonerisAccountCommand
        {
            get { return removeMonerisAccountCommand ?? (removeMonerisAccountCommand = CommandFactory.Make(RemoveMonerisAccount)); }
        }

        private void RemoveMonerisAccount()
        {
            // The lock is lifted first because the StoreId setter ignores writes while LockStoreId
            // is true; clearing the store ID before that would leave it unchanged.
            if (RemoveMonerisAccountController.Factory.Make().Execute() == RemoveMonerisAccountController.RemoveMonerisAccountResult.Removed)
            {
                LockStoreId = false;
                StoreId = string.Empty;
                ApiToken = string.Empty;
                EcrIdAndSerialNumberPairs.Clear();
            }
        }

        public ICommand RemoveEcrIdCommand
        {
            get { return removeEcrIdCommand ?? (removeEcrIdCommand = CommandFactory.Make<string>(RemoveEcrId)); }
        }

        private void RemoveEcrId(string serialNumber)
        {
            // The pair leaves the bound list only when the controller reports that it was removed
            // from the global settings.
            if (HasEcrIdBeenRemoved(RemoveEcrIdSerialNumberPairController.Factory.Make().Execute(serialNumber)))
            {
                RemoveSerialNumberFromViewModel(serialNumber);
            }
        }

        private static bool HasEcrIdBeenRemoved(RemoveEcrIdSerialNumberPairResult result)
        {
            return result == RemoveEcrIdSerialNumberPairResult.Removed;
        }

        private void RemoveSerialNumberFromViewModel(string serialNumber)
        {
            // Only the first pair with a matching serial number is removed; when none matches,
            // FirstOrDefault yields null and Remove finds nothing to remove.
            var serialNumberEcrIdPair = EcrIdAndSerialNumberPairs
                .FirstOrDefault(pair => pair.SerialNumber == serialNumber);
            EcrIdAndSerialNumberPairs.Remove(serialNumberEcrIdPair);
        }

        public bool ShowHighlightingOfInvalidSettings
        {
            // Another name for HighlightInvalidMonerisAccountSettings; setting it raises the
            // change notification under that property's name only.
            get => HighlightInvalidMonerisAccountSettings;
            set => HighlightInvalidMonerisAccountSettings = value;
        }
    }
}
