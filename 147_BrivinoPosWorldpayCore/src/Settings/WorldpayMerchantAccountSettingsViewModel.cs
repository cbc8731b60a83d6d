/*
 * Binds a WorldpaySettingsModel to a settings screen. Edits to the credential fields are written
 * straight into the model, and change notifications are raised for each field and its validity
 * flag. Commands add, edit or delete connected devices through controllers and refresh the bound
 * device list on success. Edit mode is switched on only after the user confirms a warning dialog.
 * Save validates and persists the settings, adopts the returned DataId that later device commands
 * use, reloads the devices and locks editing again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices;
using Brivino.Pos.Worldpay.Core.SignatureDevices;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class WorldpayMerchantAccountSettingsViewModel : BaseViewModel, IMerchantSettingsViewModel
    {
        private readonly IInvoker invoker;
        private readonly WorldpaySettingsModel settingsModel;
        private readonly IMessagePresenter messagePresenter;
        /// <summary>
        /// Set to true when an action is refused or a save fails, so the view can mark the invalid
        /// fields.
        /// </summary>
        private bool showHighlightingOfInvalidSettings;
        /// <summary>
        /// Zero means no lane is selected, which disables the edit button.
        /// </summary>
        private int currentSelectedLaneId;
        /// <summary>
        /// Command objects are created on first access and then reused.
        /// </summary>
        private ICommand manageConnectedDeviceCommand;
        private ICommand editConnectedDeviceCommand;
        private ICommand addConnectedDeviceCommand;
        private ICommand deleteDeviceCommand;
        private ICommand editSettingsCommand;
        private bool areMerchantSettingsValid;
        private ICommand saveCommand;
        private bool enableEditing;

        public WorldpayMerchantAccountSettingsViewModel(IInvoker invoker, WorldpaySettingsModel settingsModel, IMessagePresenter messagePresenter)
            : base(invoker)
        {
            this.invoker = invoker;
            this.settingsModel = settingsModel;
            this.messagePresenter = messagePresenter;

            // NameIsValid is constantly true, so this starts out true.
            AreMerchantSettingsValid = NameIsValid;
            BoundDeviceViewModels = new BindingList<DeviceViewModel>();
        }

        public IMerchantSettingsModel GetSettingsModel()
        {
            return settingsModel;
        }

        public bool IsTriPosCloud => settingsModel.IsTriPosCloud;

        public string Name
        {
            get
            {
                return settingsModel.Name;
            }
            set
            {
                // The equality check suppresses notifications when the same value is assigned
                // again; the validity flag is announced too because it is computed from the field.
                if (settingsModel.Name == value)
                {
                    return;
                }
                settingsModel.Name = value;
                NotifyPropertyChanged("Name");
                NotifyPropertyChanged("NameIsValid");
            }
        }

        public bool IsNameVisible => false;

        /// <summary>
        /// The name never blocks AreSettingsValid.
        /// </summary>
        public bool NameIsValid => true;

        public string AccountId
        {
            get
            {
                return settingsModel.AccountId;
            }
            set
            {
                if (settingsModel.AccountId == value)
                {
                    return;
                }
                settingsModel.AccountId = value;
                NotifyPropertyChanged("AccountId");
                NotifyPropertyChanged("AccountIdIsValid");
            }
        }

        /// <summary>
        /// Recomputed on every read from the current value, which is why the AccountId setter
        /// raises this property's name as well.
        /// </summary>
        public bool AccountIdIsValid => ValidateWorldpaySettingsUseCase.IsAccountIdValid(AccountId);

        public string AcceptorId
        {
            get
            {
                return settingsModel.AcceptorId;
            }
            set
            {
                if (settingsModel.AcceptorId == value)
                {
                    return;
                }
                settingsModel.AcceptorId = value;
                NotifyPropertyChanged("AcceptorId");
                NotifyPropertyChanged("AcceptorIdIsValid");
            }
        }

        public bool AcceptorIdIsValid => ValidateWorldpaySettingsUseCase.IsAcceptorIdValid(AcceptorId);

        public string AccountToken
        {
            get
            {
                return settingsModel.AccountToken;
            }
            set
            {
                if (settingsModel.AccountToken == value)
                {
                    return;
                }
                settingsModel.AccountToken = value;
                NotifyPropertyChanged("AccountToken");
                NotifyPropertyChanged("AccountTokenIsValid");
            }
        }

        public bool AccountTokenIsValid => ValidateWorldpaySettingsUseCase.IsAccountTokenValid(AccountToken);

        /// <summary>
        /// Used by the device commands and by the presenter to decide whether editing must be
        /// forced on.
        /// </summary>
        public bool AreSettingsValid() => NameIsValid && AccountIdIsValid && AcceptorIdIsValid && AccountTokenIsValid;

        public bool ShowHighlightingOfInvalidSettings
        {
            get
            {
                return showHighlightingOfInvalidSettings;
            }
            set
            {
                if (showHighlightingOfInvalidSettings == value)
                {
                    return;
                }
                showHighlightingOfInvalidSettings = value;
                NotifyPropertyChanged("ShowHighlightingOfInvalidSettings");
            }
        }

        public bool TriPosInstalled => settingsModel.TriPosInstalled;

        /// <summary>
        /// Replaces the whole list. Change events are suspended while clearing and adding, so bound
        /// controls receive one reset instead of one event per item.
        /// </summary>
        public void SetDeviceViewModels(List<DeviceViewModel> deviceViewModels)
        {
            BoundDeviceViewModels.RaiseListChangedEvents = false;
            BoundDeviceViewModels.Clear();

            foreach (var availableDeviceViewModel in deviceViewModels)
            {
                BoundDeviceViewModels.Add(availableDeviceViewModel);
            }
            BoundDeviceViewModels.RaiseListChangedEvents = true;

            // Raises the single reset notification once the events are enabled again.
            BoundDeviceViewModels.ResetBindings();

            // An empty device list clears the selection, which disables the edit button.
            if (deviceViewModels.Count == 0)
            {
                CurrentSelectedLaneId = 0;
            }
        }

        public BindingList<DeviceViewModel> BoundDeviceViewModels { get; set; }

        public int CurrentSelectedLaneId
        {
            get
            {
                return currentSelectedLaneId;
            }
            set
            {
                // Only EnableEditButton is announced, because it is the only property derived from
                // this value.
                if (value != currentSelectedLaneId)
                {
                    currentSelectedLaneId = value;
                    NotifyPropertyChanged("EnableEditButton");
                }
            }
        }

        public ICommand ManageConnectedDeviceCommand => manageConnectedDeviceCommand ??
                                         (manageConnectedDeviceCommand =
                                             CommandFactory.Make(ManageConnectedDevice));

        /// <summary>
        /// Calls the same EditDevice operation as the edit command, and on success also registers
        /// the signature device for this account's DataId.
        /// </summary>
        private void ManageConnectedDevice()
        {
            if (AreSettingsValid())
            {
                var manageResponse = ManageConnectedDeviceController.Factory.Make().EditDevice(invoker, settingsModel.DataId, CurrentSelectedLaneId);

                if (manageResponse.Result == SaveSettingsResult.Saved)
                {
                    SetDeviceViewModels(manageResponse.Devices);

                    AddSignatureDeviceToRegistryService.Factory.Make().Execute(settingsModel.DataId);
                }
            }
            else
            {
                ShowHighlightingOfInvalidSettings = true;
            }

        }

        public bool EnableEditButton => CurrentSelectedLaneId != 0;

        public ICommand EditConnectedDeviceCommand => editConnectedDeviceCommand ??
                                            (editConnectedDeviceCommand =
                                                CommandFactory.Make(EditConnectedDevice));

        /// <summary>
        /// Refuses to run and shows highlighting while the credentials are invalid; the device list
        /// is replaced only when the controller reports Saved.
        /// </summary>
        private void EditConnectedDevice()
        {
            if (AreSettingsValid())
            {
                var manageResponse = ManageConnectedDeviceController.Factory.Make().EditDevice(invoker,settingsModel.DataId, CurrentSelectedLaneId);

                if (manageResponse.Result == SaveSettingsResult.Saved)
                {
                    SetDeviceViewModels(manageResponse.Devices);
                }
            }
            else
            {
                ShowHighlightingOfInvalidSettings = true;
            }
        }

        public ICommand AddConnectedDeviceCommand => addConnectedDeviceCommand ??
                                                         (addConnectedDeviceCommand =
                                                   CommandFactory.Make(AddConnectedDevice));

        /// <summary>
        /// On success, the new device list is shown and the signature device is registered, in the
        /// same way as the manage command.
        /// </summary>
        private void AddConnectedDevice()
        {
            if (AreSettingsValid())
            {
                var manageResponse = ManageConnectedDeviceController.Factory.Make().AddDevice(invoker,settingsModel.DataId);
                if (manageResponse.Result == SaveSettingsResult.Saved)
                {
                    SetDeviceViewModels(manageResponse.Devices);

                    AddSignatureDeviceToRegistryService.Factory.Make().Execute(settingsModel.DataId);
                }
            }
            else
            {
                ShowHighlightingOfInvalidSettings = true;
            }
        }

        public ICommand DeleteDeviceCommand => deleteDeviceCommand ?? (deleteDeviceCommand = CommandFactory.Make<int>(DeleteDevice));

        /// <summary>
        /// The lane id comes from the command parameter, and the credentials are not checked here.
        /// The list entry is removed only when the controller reports the device as removed.
        /// </summary>
        private void DeleteDevice(int laneId)
        {
            var deleteDeviceResult = DeleteDeviceController.Factory.Make().Execute(settingsModel.DataId,laneId);
            if (deleteDeviceResult == RemoveDeviceResult.Removed)
            {
                RemoveDeviceFromList(laneId);
            }
        }

        public ICommand EditSettingsCommand => editSettingsCommand ?? (editSettingsCommand = CommandFactory.Make(EditSettings));

        /// <summary>
        /// Any answer other than Yes switches editing off, even if it was already on.
        /// </summary>
        public void EditSettings()
        {
            var editMessage = CreateEditingMessage();
            var result = messagePresenter.WarnUserWithQuestion(editMessage);
            EnableEditing = result == BrivinoDialogResult.Yes;
        }


        public bool AreMerchantSettingsValid
        {
            get
            {
                return areMerchantSettingsValid;
            }
            set
            {
                if (areMerchantSettingsValid != value)
                {
                    areMerchantSettingsValid = value;
                    NotifyPropertyChanged("AreMerchantSettingsValid");
                }
            }
        }

        public ICommand SaveCommand => saveCommand ?? (saveCommand = CommandFactory.Make(Save));

        /// <summary>
        /// The save result is kept on the model for other readers. On failure, highlighting is
        /// shown and the merchant settings are marked invalid; on success, the steps below run in
        /// order.
        /// </summary>
        private void Save()
        {
            var validateResult = ValidateAndSaveMerchantSettingsController.Factory.Make().Execute(settingsModel);
            settingsModel.MerchantSettingsSaved = validateResult.Result;

            if (validateResult.Result != SaveSettingsResult.Saved)
            {
                ShowHighlightingOfInvalidSettings = true;
                AreMerchantSettingsValid = false;
            }
            else
            {
                // The returned DataId replaces the model's current one, so the device lookup below
                // and later device commands use the saved account.
                settingsModel.DataId = validateResult.DataId;

                // A failed lookup of the device list leaves the current list as it is.
                var manageResponse = ManageConnectedDeviceController.Factory.Make().GetUpdatedDeviceList(settingsModel.DataId);

                if (manageResponse.Result == SaveSettingsResult.Saved)
                {
                    SetDeviceViewModels(manageResponse.Devices);
                }

                // Locks the fields again after a successful save.
                EnableEditing = false;
                AreMerchantSettingsValid = true;
            }
        }

        /// <summary>
        /// Builds the warning shown before editing, filling in the support contact from
        /// BrivinoProductFactory.
        /// </summary>
        private MessageDetails CreateEditingMessage()
        {
            var supportPhoneNumber = BrivinoProductFactory.SupportPhoneNumber;
            var supportName = BrivinoProductFactory.SupportName;
            var message = $"You are about to edit the credentials for your Worldpay account. Making changes to the Account Token, Acceptor ID, " + 
                          $"Account ID and/or Terminal ID may prevent transactions from being processed successfully or for the correct account.  It is " +
                          $"strongly recommended that you only make changes to your Worldpay credentials with the assistance of the support team. " +
                          $"You may contact {supportName} at {supportPhoneNumber}.";

            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = message,
                ActionStep = "Proceed with making changes to your Worldpay account credentials?"
            };
        }

        /// <summary>
        /// Walks backwards so removals do not shift the items still to be visited. Every entry with
        /// a matching lane is removed, and null entries are passed over by the null-conditional
        /// check.
        /// </summary>
        private void RemoveDeviceFromList(int laneId)
        {
            for (var i = BoundDeviceViewModels.Count - 1; i >= 0; i--)
            {
                var model = BoundDeviceViewModels[i];
                if (model?.LaneId == laneId)
                {
                    BoundDeviceViewModels.Remove(model);

                    // Removing the last device clears the selection, matching what
                    // SetDeviceViewModels does for an empty list.
                    if (BoundDeviceViewModels.Count == 0)
                    {
                        CurrentSelectedLaneId = 0;
                    }
                }
            }
        }

        public bool EnableEditing
        {
            get { return enableEditing; }
            set
            {
                if (enableEditing != value)
                {
                    enableEditing = value;
                    // The three derived properties below are computed from this flag, so they are
                    // announced with it.
                    NotifyPropertyChanged("EnableEditing");
                    NotifyPropertyChanged("ShowEditButton");
                    NotifyPropertyChanged("SettingsAreReadonly");
                    NotifyPropertyChanged("SaveButtonEnabled");
                }
            }
        }

        /// <summary>
        /// While editing, Save is enabled and the edit button is hidden; otherwise the reverse
        /// applies.
        /// </summary>
        public bool SaveButtonEnabled => !SettingsAreReadonly;

        public bool ShowEditButton => SettingsAreReadonly;

        public bool SettingsAreReadonly => !EnableEditing;
    }
}
