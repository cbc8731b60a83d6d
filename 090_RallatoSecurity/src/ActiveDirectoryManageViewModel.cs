/*
 * Backs the Active Directory setup dialog, where a domain is entered and each active user is
 * mapped to a domain account. The constructor loads active users and sets the domain, which
 * validates it and every user. It then reads auto logon if the feature is available, resolves
 * stored ids to account names, rebuilds the error summary and finally clears IsChanged. After
 * that, DomainName, ValidateUser, ClearSelected and ImportConfiguration all change the shared User
 * objects in UserList and recompute ErrorProviderMessage. That message, together with DomainValid,
 * decides OkEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Brivino.Gui.Mvvm;

namespace Rallato.Security
{
    public class ActiveDirectoryManageViewModel : BaseViewModel, IActiveDirectoryManageViewModel
    {
        private readonly IActiveDirectoryDao _activeDirectoryDao;
        private readonly ICaptchaPresenter _captchaPresenter;
        private readonly IActiveDirectoryParser _activeDirectoryParser;
        private readonly IActiveDirectoryFeatureFlipper _featureFlipper;
        private bool _autoLogon;
        private List<User> _selectedStaff = new List<User>();
        private List<User> _staffList = new List<User>();
        private string _domainName = string.Empty;
        public string DomainError { get; private set; } = string.Empty;
        public string MessageBoxNotifyText { get; private set; } = string.Empty;

        public ActiveDirectoryManageViewModel(
            IInvoker invoker, 
            IActiveDirectoryDao activeDirectoryDao, 
            ICaptchaPresenter captchaPresenter,
            IActiveDirectoryParser activeDirectoryParser,
            IActiveDirectoryFeatureFlipper featureFlipper) : base(invoker)
        {
            this._activeDirectoryDao = activeDirectoryDao;
            this._captchaPresenter = captchaPresenter;
            this._activeDirectoryParser = activeDirectoryParser;
            this._featureFlipper = featureFlipper;

            // Inactive users are left out, so they never appear in this dialog and cannot be
            // mapped here.
            this.UserList = this._activeDirectoryDao
                .GetAllUsers()
                .Where(s => !s.Inactive)
                .ToList();

            // Goes through the setter, which validates the domain and the users. A null stored
            // domain differs from the initial empty string, so the setter still runs. An empty
            // stored domain equals the initial value, so the setter is skipped and DomainValid
            // stays false.
            this.DomainName = this._activeDirectoryDao.GetCurrentDomain();
            if (this.AutoLoginVisible)
            {
                this._autoLogon = this._activeDirectoryDao.IsAutoLogonEnabled();
            }


            this.TranslateAdGuidsToCommonNames();
            this.RefreshStaffErrors();
            // Reset last because the DomainName setter above marks the model as changed.
            this.IsChanged = false;
        }

        /// <summary>
        /// Maps each stored ExternalId back to an account name in the current domain. A user with
        /// no id becomes Undefined, and a found id becomes Valid with the looked-up name. An id
        /// that is not found is cleared; the user is then NotValid if it still has a name,
        /// otherwise Undefined.
        /// </summary>
        private void TranslateAdGuidsToCommonNames()
        {
            string objectName;
            foreach (User s in this.UserList)
            {
                if (String.IsNullOrWhiteSpace(s.ExternalId))
                {
                    s.ErrorState = EActiveDirectoryErrorState.Undefined;
                }
                else if (this._activeDirectoryDao.GetObjectNameFromGuid(s.ExternalId, this.DomainName, out objectName))
                {
                    s.ExternalName = objectName;
                    s.ErrorState = EActiveDirectoryErrorState.Valid;
                }
                else
                {
                    s.ExternalId = string.Empty;
                    s.ErrorState = String.IsNullOrWhiteSpace(s.ExternalName) ? EActiveDirectoryErrorState.Undefined : EActiveDirectoryErrorState.NotValid;
                }
            }
        }

        public List<User> UserList
        {
            get { return this._staffList; }
            private set
            {
                // The comparison is by reference, so assigning the same list instance raises no
                // notification. A null value becomes an empty list.
                if (this._staffList != value)
                {
                    this._staffList = value ?? new List<User>();
                    NotifyPropertyChanged(nameof(this.UserList));
                }
            }
        }

        public List<object> Selected
        {
            get { return this._selectedStaff.Cast<object>().ToList(); }
            // Incoming selections are narrowed to members of UserList using User's equality.
            // Intersect also drops duplicates.
            set { this._selectedStaff = value?.Cast<User>().Intersect(this.UserList).ToList() ?? new List<User>(); }
        }

        public string DomainName
        {
            get { return this._domainName; }
            set
            {
                // Every change revalidates the domain through the DAO and then revalidates all
                // users. Each change can therefore cost one lookup per user with a name.
                if (this._domainName != value)
                {
                    this._domainName = value ?? String.Empty;
                    this.DomainValid = this._activeDirectoryDao.ValidateDomain(value, out string errorMessage);
                    this.DomainError = this.DomainValid ? String.Empty : errorMessage;
                    this.ValidateUsers();

                    NotifyPropertyChanged(nameof(DomainName));
                    NotifyPropertyChanged(nameof(DomainValid));
                    NotifyPropertyChanged(nameof(DomainError));
                    NotifyPropertyChanged(nameof(CanEdit));
                    NotifyPropertyChanged(nameof(OkEnabled));
                    this.IsChanged = true;
                }
            }
        }

        public bool DomainValid { get; private set; }

        public bool CanEdit => this.DomainValid;

        public bool OkEnabled
        {
            // OK requires a valid domain, an empty error summary and no user in the NotValid
            // state. Undefined users do not block it.
            get { return this.DomainValid && this.ErrorProviderMessage == string.Empty && !this.UserList.Any(this.StaffWithErrors); }
        }

        private bool StaffWithErrors(User s)
        {
            return s.ErrorState == EActiveDirectoryErrorState.NotValid;
        }

        public string ErrorProviderMessage { get; private set; }

        public string DialogTitle => "Active Directory Setup";

        /// <summary>
        /// Unmaps every selected user, then rebuilds the error summary, which may now report that
        /// no administrator is mapped.
        /// </summary>
        public void ClearSelected()
        {
            foreach (User staff in _selectedStaff)
            {
                staff.ExternalName = string.Empty;
                staff.ExternalId = string.Empty;
                staff.ErrorState = EActiveDirectoryErrorState.Undefined;
            }

            this.RefreshStaffErrors();
        }

        private void RefreshStaffErrors()
        {
            StringBuilder error = new StringBuilder();
            // Users are grouped by ExternalName, and groups sharing a non-blank name are reported.
            // For example, ProviderIds A and B both mapped to N give "A/B cannot have the same
            // UserId(N)". Blank names also form a group, but that group is skipped.
            foreach (var duplicateUsers in this.UserList.GroupBy(s => s.ExternalName).Where(g => g.Count() > 1))
            {
                if (!string.IsNullOrWhiteSpace(duplicateUsers.Key))
                {
                    error.AppendLine(String.Join("/", duplicateUsers.Select(d => d.ProviderId).ToArray()) + " cannot have the same UserId(" + duplicateUsers.Key + ")");
                }
            }

            if (!this.UserList.Any(this.IsValidAdmin))
            {
                error.AppendLine("At least one Administrator must have a mapped UserId");
            }
            
            // Trim removes the trailing newline left by AppendLine, so an error-free state yields
            // exactly string.Empty, which OkEnabled compares against.
            this.ErrorProviderMessage = (error.ToString()).Trim();
            NotifyPropertyChanged(nameof(this.ErrorProviderMessage));
            NotifyPropertyChanged(nameof(this.OkEnabled));
        }

        /// <summary>
        /// An administrator counts only with a resolved ExternalId, not just a typed name.
        /// </summary>
        private bool IsValidAdmin(User s) => !String.IsNullOrWhiteSpace(s.ExternalId) && s.IsAdmin;
        
        public void ValidateUsers()
        {
            if (this.DomainValid)
            {
                foreach (User staff in this._staffList)
                {
                    this.ValidateUser(staff);
                }
            }
            else
            {
                // With an invalid domain nothing is looked up, and every user with a typed name is
                // marked NotValid, which disables OK.
                foreach (User staff in this._staffList.Where(s => !string.IsNullOrWhiteSpace(s.ExternalName)))
                {
                    staff.ErrorState = EActiveDirectoryErrorState.NotValid;
                }
            }
        }

        /// <summary>
        /// Takes object so the view can pass a row item, and anything that is not a User is
        /// ignored. A found account stores its id and replaces the typed name with the name the DAO
        /// returns. A null lookup result clears the id and marks the user NotValid. A blank name
        /// clears the mapping to Undefined.
        /// </summary>
        public void ValidateUser(object staff)
        {
            if (staff is User staffChange)
            {
                if (!String.IsNullOrWhiteSpace(staffChange.ExternalName))
                {
                    string userGuid, realUsername;
                    userGuid = this._activeDirectoryDao.GetObjectGuidFromName(staffChange.ExternalName, this.DomainName, out realUsername);

                    if (userGuid == null)
                    {
                        staffChange.ExternalId = String.Empty;
                        staffChange.ErrorState = EActiveDirectoryErrorState.NotValid;
                    }
                    else
                    {
                        staffChange.ExternalName = realUsername;
                        staffChange.ExternalId = userGuid;
                        staffChange.ErrorState = EActiveDirectoryErrorState.Valid;
                    }
                }
                else
                {
                    staffChange.ErrorState = EActiveDirectoryErrorState.Undefined;
                    staffChange.ExternalId = String.Empty;
                    staffChange.ExternalName = String.Empty;
                }

                RefreshStaffErrors();
                NotifyPropertyChanged(nameof(this.OkEnabled));
            }
        }

        public bool AutoLogon
        {
            get => this._autoLogon;
            set
            {
                // With the feature off, the flag is forced to false and no notification is raised.
                if (!this.AutoLoginVisible)
                {
                    this._autoLogon = false;
                    return;
                }

                if (this._autoLogon == value)
                {
                    return;
                }

                // Turning auto logon on requires the captcha dialog to return OK. If it does not,
                // the flag stays false, but the notification below still fires and lets the view
                // reread the value.
                if (!this.AutoLogon)
                {
                    if (this._captchaPresenter.ShowCaptchaDialog(
                            defaultSize: null,
                            dialogTitle: "Enable Active Directory Auto Logon",
                            legalText: "Using Active Directory Auto Logon will grant access to the Active Directory user signed into the current Windows user session and will remove any password prompts from Pelnero that do not have the “Verify User Before Access” option enabled." + Environment.NewLine +  Environment.NewLine + "All security settings with regards to User access will be handled by the Active Directory settings.",
                            agreeDisagreeAssertion: "I understand that this may compromise my security",
                            captchaInstruction: "To enable Active Directory Auto Logon enter the text below and click 'OK'") == DialogResult.OK)
                    {
                        this._autoLogon = true;
                        this.IsChanged = true;
                    }
                }
                else
                {
                    // Turning it off needs no confirmation.
                    this._autoLogon = false;
                    this.IsChanged = true;
                }

                NotifyPropertyChanged(nameof(AutoLogon));
            }
        }

        public DialogResult DialogResult { get; set; }

        public bool IsChanged { get; set; }

        public bool AutoLoginVisible => this._featureFlipper.IsAutoLoginAvailable();

        /// <summary>
        /// Applies an imported configuration. The domain is always set, but auto logon and user
        /// names are applied only if that domain validates. Users are matched by ProviderId and
        /// only changed names are revalidated; imported users with no match are ignored.
        /// </summary>
        public void ImportConfiguration()
        {
            try
            {
                var importConfiguration = this._activeDirectoryParser.ImportConfiguration(this._activeDirectoryDao.GetSerialNumber());

                if (importConfiguration != null)
                {
                    this.DomainName = importConfiguration.Domain;

                    if (this.DomainValid)
                    {
                        // May open the captcha dialog when the import turns auto logon on.
                        this.AutoLogon = importConfiguration.AutoLogon;
                        foreach (User staff in importConfiguration.Users)
                        {
                            User existingStaff = this.UserList.FirstOrDefault(s => s.ProviderId == staff.ProviderId);

                            if (existingStaff != null && existingStaff.ExternalName != staff.ExternalName)
                            {
                                existingStaff.ExternalName = staff.ExternalName;
                                this.ValidateUser(existingStaff);
                                this.IsChanged = true;
                            }
                        }
                    }

                    NotifyPropertyChanged(nameof(this.UserList));
                }
            }
            catch (Exception e)
            {
                this.MessageBoxNotifyText = "Unable to parse import file.";
                NotifyPropertyChanged(nameof(this.MessageBoxNotifyText));
                Console.WriteLine("[E]There was a error importing the active directory config file: " + e.Message);
            }
        }
    }
}
