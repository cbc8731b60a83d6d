/*
 * Drives the practice setup screen's operatory, provider and staff lists on top of
 * PracticeInformationViewModel. Each Launch method hands the real work to the practice setup
 * invoker. When that reports success, it refreshes the affected data provider cache and raises
 * property-change notifications so bound controls re-read lists and enable flags, then restores or
 * moves the selection. Enable properties are recomputed on each read from DAO data and the current
 * selection, which is why the selection setters notify them. When IsLearnEdition is true, adding
 * or editing providers and staff is stopped with a message.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Controls.Core;
using Rallato.Common.Forms;
using Rallato.Common.Security;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Pelnero.Common.DataAccess;


namespace Rallato.Office.API.PracticeSetup
{
    public class PracticeSetupViewModel : PracticeInformationViewModel
    {
        private readonly IPracticeSetupDao _dao;
        private readonly IPracticeSetupPinvoker _practiceSetupInvoker;
        private readonly IMessageProvider _messageProvider;
        private readonly LearnEditionServices _learnEditionServices;
        /// <summary>
        /// Limits used by the Enable*Add properties; the staff limit applies only when
        /// ExternalUserEnabledIsOn is false.
        /// </summary>
        public const int MAX_NUMBER_OF_OPERATORIES = 250;
        public const int MAX_NUMBER_OF_PROVIDERS = 250;
        public const int MAX_NUMBER_OF_STAFF = 250;

        public PracticeSetupViewModel(IInvoker invoker, IPracticeSetupDao dao, IPracticeSetupPinvoker practiceSetupInvoker,
             IMessageProvider messageProvider, IFactory<LearnEditionServices> learnEditionServicesFactory)
            : base(invoker, dao, practiceSetupInvoker)
        {
            _dao = dao;
            _practiceSetupInvoker = practiceSetupInvoker;
            _messageProvider = messageProvider;
            // The learn-edition service is made once here and reused by every later check.
            _learnEditionServices = learnEditionServicesFactory.Make();
        }

        #region IPracticeSetupViewModel
        public void LaunchEditOperatory() 
        {
            // The selection is saved before the list notification and written back after, so if
            // rebinding the operatory list changes SelectedOperatory the earlier value comes back.
            if (_practiceSetupInvoker.EditOperatory(SelectedOperatory))
            {
                var temp = SelectedOperatory;
                NotifyPropertyChanged("OperatoryDataSourceProvider");
                SelectedOperatory = temp;
            }
        }
        public void LaunchAddOperatory() 
        {
            string operatory;
            // On success the new operatory id is selected after the list and add-enable
            // notifications, so the rebound list already contains it.
            if (_practiceSetupInvoker.AddOperatory(out operatory))
            {
                NotifyPropertyChanged("EnableOperatoryAdd");
                NotifyPropertyChanged("OperatoryDataSourceProvider");
                NotifyPropertyChanged("PracticeName");
                SelectedOperatory = operatory;
            }

        }
        /// <summary>
        /// Only a successful delete refreshes the list; the selection is left as it was.
        /// </summary>
        public void LaunchDeleteOperatory()
        {
            if (_practiceSetupInvoker.DeleteOperatory(SelectedOperatory))
            {
                NotifyPropertyChanged("OperatoryDataSourceProvider");
            }
        }

        public void LaunchSetupOperatory() 
        {
            // Setup and schedule pass the current selection straight through, with no enable check
            // of their own.
            _practiceSetupInvoker.SetupOperatory(SelectedOperatory);
        }

        public void LaunchScheduleOperatory() 
        {
            _practiceSetupInvoker.ScheduleOperatory(SelectedOperatory);
        }

        public IOperatoryDataProvider OperatoryDataSourceProvider
        {
            get { return _dao.OperatoryProvider; }
        }
        /// <summary>
        /// Reads the whole operatory list on every evaluation just to count it.
        /// </summary>
        public bool EnableOperatoryAdd { get { return _dao.OperatoryProvider.GetData().Count <= MAX_NUMBER_OF_OPERATORIES; } }
        public bool EnableOperatoryEdit { get { return OperatoryIsSelected; } }
        private string _selectedOperatory;
        public string SelectedOperatory
        {
            get { return _selectedOperatory; } 
            set
            {
                // Notifies only on a real change; OperatoryIsSelected checks for null alone, so an
                // empty string counts as selected, unlike ProviderIsSelected and StaffIsSelected.
                if (value != SelectedOperatory)
                {
                    _selectedOperatory = value;
                    NotifyPropertyChanged("OperatoryIsSelected");
                    NotifyPropertyChanged("SelectedOperatory");
                }
            }
        }

        public bool OperatoryIsSelected { get { return SelectedOperatory != null; } }

        public bool EnableProviderEdit { get { return CheckProviderEnable(); } }
        public bool EnableSetupProvider { get { return CheckProviderEnable(); } }
        public bool EnableScheduleProvider { get { return CheckProviderEnable(); } }

        /// <summary>
        /// True only when a selected id is found in the provider list and that provider is not
        /// inactive; no selection, an unknown id or an inactive provider all give false.
        /// </summary>
        private bool CheckProviderEnable()
        {
            if (SelectedProvider != null)
            {
                var provider = ProviderProvider.GetData().Find(x => x.ProviderId == SelectedProvider);
                if (provider != null)
                    return !provider.Inactive;
            }

            return false;
        }
        public bool EnableProviderAdd { get { return ProviderProvider.GetData().Count <= MAX_NUMBER_OF_PROVIDERS; } }

        public IProviderDataProviderWithRefresh ProviderProvider
        {
            get { return _dao.ProviderProvider; }
        }

        public void LaunchAddProvider() 
        {
            if (IsLearningEditionMessageApplicable())
            {
                return;
            }
            
            string providerId;
            // The cache is refreshed before the ProviderProvider notification so bound views read
            // the new provider, and the new id is selected last, which also raises the enable
            // notifications.
            if (_practiceSetupInvoker.AddProvider(out providerId))
            {
                NotifyPropertyChanged("EnableProviderAdd");
                _dao.ProviderProvider.RefreshCache();
                NotifyPropertyChanged("ProviderProvider");
                SelectedProvider = providerId;
            }
        }

        /// <summary>
        /// Shows a blocking message and returns true only in the learn edition; every caller
        /// returns at once on true.
        /// </summary>
        private bool IsLearningEditionMessageApplicable()
        {
            if (_learnEditionServices.IsLearnEdition())
            {
                _messageProvider.Show(new MessageDetails
                {
                    Buttons = MessageBoxButtons.OK,
                    Title = "Pelnero Office Manager Module",
                    Icon = MessageBoxIcon.Hand,
                    Text = "You are not permitted to add/edit providers or staff members in the PELNERO Learning Edition" + Environment.NewLine +
                           "To purchase a commercial version of PELNERO, please call 1-800-555-0100."
                });
                
                return true;
            }
            
            return false;
        }

        public bool ProviderIsSelected { get { return !String.IsNullOrEmpty(SelectedProvider); } }

        private string _selectedProvider;
        public string SelectedProvider
        {
            get { return _selectedProvider; }
            set
            {
                // The Enable*Provider flags depend on the selection through CheckProviderEnable,
                // so each is notified here for bound controls to query it again.
                if (_selectedProvider != value)
                {
                    _selectedProvider = value;
                    NotifyPropertyChanged("SelectedProvider");
                    NotifyPropertyChanged("ProviderIsSelected");
                    NotifyPropertyChanged("EnableProviderEdit");
                    NotifyPropertyChanged("EnableSetupProvider");
                    NotifyPropertyChanged("EnableScheduleProvider");
                }
            }
        }

        public bool EnableStaffEdit 
        {
            get {
                if (SelectedStaff != null) 
                {
                    // Same rule as CheckProviderEnable applied to the staff list: an unknown or
                    // inactive staff id disables editing.
                    var staff = StaffListDataProvider.GetData().Find(x => x.ProviderId == SelectedStaff);
                    if (staff != null)
                        return !staff.Inactive;
                }

                return false;
            }
        }
        /// <summary>
        /// External users lift the limit; otherwise 249 staff still allow adding and 250 do not.
        /// GetAllStaffCount is queried on each read.
        /// </summary>
        public bool EnableStaffAdd { get{ return ExternalUserEnabledIsOn || (_dao.GetAllStaffCount() < MAX_NUMBER_OF_STAFF); } }

        /// <summary>
        /// ProviderControlData
        /// </summary>
        public IProviderDataProviderWithRefresh StaffListDataProvider
        {
            get { return _dao.StaffProvider; }
        }

        public void LaunchEditProvider() 
        {
            // An inactive or unknown provider is refused silently, before the learn-edition check
            // can show its message.
            if (EnableProviderEdit)
            {
                if (IsLearningEditionMessageApplicable())
                {
                    return;
                }
                
                if (_practiceSetupInvoker.EditProvider(SelectedProvider))
                {
                    string provider = SelectedProvider;
                    ProviderProvider.RefreshCache();
                    NotifyPropertyChanged("ProviderProvider");
                    SelectedProvider = provider;
                }
            }
        }

        /// <summary>
        /// Works as a toggle: an active selected provider goes to the inactivation flow, and
        /// anything else is offered for reactivation behind a Yes/No prompt.
        /// </summary>
        public void LaunchArchiveProvider(IntPtr hWnd) 
        {
            // Starts as the current id so reactivation keeps it selected; the inactivation call
            // may overwrite it through its out parameter.
            string newSelectedProvider = SelectedProvider;
            bool success = false;
            if (CheckProviderEnable())
            {
                success = _practiceSetupInvoker.InactivateProvider(hWnd, SelectedProvider, out newSelectedProvider);
            }
            else if (_messageProvider.Show(new MessageDetails()
                                               {
                                                   Buttons = MessageBoxButtons.YesNo,
                                                   Icon = MessageBoxIcon.Asterisk,
                                                   Title = "Activate Provider",
                                                   Text = "The selected provider will become an active provider and will no longer be treated as an inactive provider. " +
                                                          "\r\n\r\nAny information that was removed when the provider was inactivated will need to be setup again.  " +
                                                          "\r\n\r\nContinue?"
                                               }) == DialogResult.Yes)
            {
                success = _practiceSetupInvoker.ActivateProviderStaff(SelectedProvider);
            }


            // Answering No, or a failed call, leaves success false so nothing is reloaded; on
            // success practice info is reloaded with true, the provider cache refreshed and
            // PracticeInfoColumn2 notified.
            if (success)
            {
                EnsurePracticeInfoLoaded(true);
                ProviderProvider.RefreshCache();
                NotifyPropertyChanged("ProviderProvider");
                NotifyPropertyChanged("PracticeInfoColumn2");
                SelectedProvider = newSelectedProvider;
            }
        }

        public void LaunchSetupProvider()
        {
            _practiceSetupInvoker.SetupProvider(SelectedProvider);
        }

        public void LaunchScheduleProvider()
        {
            _practiceSetupInvoker.ScheduleProvider(SelectedProvider);
        }

        private string _selectedStaff;
        public string SelectedStaff
        {
            get { return _selectedStaff; }
            set
            {
                if (_selectedStaff != value)
                {
                    _selectedStaff = value;
                    NotifyPropertyChanged("SelectedStaff");
                    NotifyPropertyChanged("StaffIsSelected");
                    NotifyPropertyChanged("EnableStaffEdit");
                }
            }
        }

        public bool StaffIsSelected { get { return !String.IsNullOrEmpty(SelectedStaff); } }

        /// <summary>
        /// Asks the DAO on every read rather than caching.
        /// </summary>
        public bool ExternalUserEnabledIsOn { get { return _dao.ExternalUserEnabledIsOn(); } }

        private bool _showExternalUser;
        public bool ShowExternalUser
        {
            get { return _showExternalUser; }
            set { if (ShowExternalUser != value) { _showExternalUser = value; NotifyPropertyChanged("ShowExternalUser"); } }
        }

        public bool InactivateProviderEnabled
        {
            // Recomputed on each read; false whenever the learn edition is detected.
            get { return !_learnEditionServices.IsLearnEdition(); }
        }

        public bool InactivateStaffEnabled
        {
            get { return !_learnEditionServices.IsLearnEdition(); }
        }

        public void LaunchAddStaff() 
        {
            if (IsLearningEditionMessageApplicable())
            {
                return;
            }
            string staffId;
            // Same order as LaunchAddProvider, with EnableStaffAdd notified because the staff
            // count changed.
            if (_practiceSetupInvoker.AddStaff(out staffId))
            {
                NotifyPropertyChanged("EnableStaffAdd");
                StaffListDataProvider.RefreshCache();
                NotifyPropertyChanged("StaffListDataProvider");
                SelectedStaff = staffId;
            }
        }

        public void LaunchEditStaff() 
        {
            if (EnableStaffEdit)
            {
                if (IsLearningEditionMessageApplicable())
                {
                    return;
                }
                
                if (_practiceSetupInvoker.EditStaff(SelectedStaff))
                {
                    // The selection is kept across the cache refresh and list notification, as in
                    // LaunchEditProvider.
                    var tempProvider = SelectedStaff;
                    StaffListDataProvider.RefreshCache();
                    NotifyPropertyChanged("StaffListDataProvider");
                    SelectedStaff = tempProvider;
                }
            }
        }


        public void LaunchInactivateStaff()
        {
            string newStaffId;
            // The invoker reports the staff id to select next through newStaffId; practice info
            // and the staff cache are reloaded only on success.
            if (_practiceSetupInvoker.InactivateStaff(SelectedStaff, out newStaffId))
            {
                EnsurePracticeInfoLoaded(true);
                StaffListDataProvider.RefreshCache();
                NotifyPropertyChanged("StaffListDataProvider");
                NotifyPropertyChanged("PracticeInfoColumn2");
                SelectedStaff = newStaffId;
            }
        }
        #endregion
    }
}
