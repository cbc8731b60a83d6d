/*
 * View model shared by the audit report forms. Its date-range, provider, file and inclusion
 * properties read and write straight through to an AuditReportBaseGenerator, so the generator
 * holds the form's state. Setters that can change whether OK is allowed raise a notice for
 * OK_ButtonEnabled, which is recomputed from the provider-selection and file-name rules. On
 * confirm, ProcessReportGenerateCommand first asks about protected health information when
 * printing to file. GenerateReportRecord then stamps the server date, has the generator create the
 * record, stores its ReportId and may launch DxPrint, and finally the view is closed.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Forms;
using Rallato.Common.Progress;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;
using Rallato.Controls.Core.DataProviders;
using Rallato.LegacyReports.Audit;
using Rallato.LegacyReports.Data;
using Rallato.Persist.Common;
using Rallato.Shared.Nondb;
using Brivino.Gui.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Rallato.Office.API.AuditReport.ViewModels
{
    public class BaseAuditReportViewModel : BaseViewModel, IBaseAuditReportViewModel, ISpecificDateOrRangeData
    {
        /// <summary>
        /// Default action run after a successful generate in file mode; assign another delegate to
        /// change it, or null to skip the launch.
        /// </summary>
        public LaunchDxPrint LaunchDxPrintFunction { get; set; } = () => { RallatoLauncherFuncs.LaunchPelneroApp(Common.EPelneroModule.DxPrint, "scr"); };

        #region fields

        private readonly IAuditReportDao _dao;
        /// <summary>
        /// Holds every report setting; the properties below have no backing fields of their own.
        /// </summary>
        private readonly AuditReportBaseGenerator _reportGenerator;
        private readonly IMessageProvider _messageProvider;

        #endregion fields

        #region constructor

        public BaseAuditReportViewModel(IInvoker invoker, IAuditReportDao dao, AuditReportBaseGenerator reportGenerator, IMessageProvider messageProvider)
                    : base(invoker)
        {
            _dao = dao;
            _reportGenerator = reportGenerator;
            _messageProvider = messageProvider;
        }

        #endregion constructor

        #region method

        public void InitStandardProviderDataSource()
        {
            // Primary/secondary and inactive staff are always listed; external staff are added
            // only when the DAO says they should be shown.
            EUserFilter filterType = EUserFilter.PrimarySecondaryStaff | EUserFilter.Inactive;

            if (this.ShowExternalStaffMembers)
            {
                filterType |= EUserFilter.ExternalStaff;
            }

            this.ProviderControlProvider = new ProviderStaffDataProvider(filterType);
        }


        /// <summary>
        /// Returns the created record, or null when the generator reports failure, in which case
        /// ReportId is not changed and DxPrint is not launched.
        /// </summary>
        public virtual IReportsRecord GenerateReportRecord()
        {
            // Stamped on each call from the DAO's server date rather than the local clock.
            _reportGenerator.ReportDate = _dao.GetServerDate();
            IReportsRecord record;
            // The DxPrintShouldBeLaunched value goes to the generator and is checked again below
            // to decide whether to launch DxPrint.
            if (_reportGenerator.CreateReportRecord(out record, DxPrintShouldBeLaunched, _dao.Connection))
            {
                this.ReportId = record.ReportId;
                if (DxPrintShouldBeLaunched && LaunchDxPrintFunction != null)
                {
                    LaunchDxPrintFunction();
                }
                return record;
            }
            return null;
        }

        #endregion method

        #region properties

        public bool UseAbsoluteRange
        {
            get
            {
                return _reportGenerator.UseAbsoluteRange;
            }
            set
            {
                _reportGenerator.UseAbsoluteRange = value;
            }
        }

        public DateTime FromAbsoluteDate
        {
            get
            {
                return _reportGenerator.FromAbsoluteDate;
            }
            set
            {
                _reportGenerator.FromAbsoluteDate = value;
            }
        }

        public DateTime ToAbsoluteDate
        {
            get
            {
                return _reportGenerator.ToAbsoluteDate;
            }
            set
            {
                _reportGenerator.ToAbsoluteDate = value;
            }
        }

        public int ToUnitValue
        {
            get
            {
                return _reportGenerator.ToUnitValue;
            }
            set
            {
                _reportGenerator.ToUnitValue = value;
            }
        }

        public EDateOption ToDateOption
        {
            get
            {
                return _reportGenerator.ToDateOption;
            }
            set
            {
                _reportGenerator.ToDateOption = value;
            }
        }

        public ERelativeDateOffset ToRelativeDateOffset
        {
            get
            {
                return _reportGenerator.ToRelativeDateOffset;
            }
            set
            {
                _reportGenerator.ToRelativeDateOffset = value;
            }
        }

        public int FromUnitValue
        {
            get
            {
                return _reportGenerator.FromUnitValue;
            }
            set
            {
                _reportGenerator.FromUnitValue = value;
            }
        }

        public EDateOption FromDateOption
        {
            get
            {
                return _reportGenerator.FromDateOption;
            }
            set
            {
                _reportGenerator.FromDateOption = value;
            }
        }

        public ERelativeDateOffset FromRelativeDateOffset
        {
            get
            {
                return _reportGenerator.FromRelativeDateOffset;
            }
            set
            {
                _reportGenerator.FromRelativeDateOffset = value;
            }
        }

        public bool PrintToFile
        {
            get
            {
                return _reportGenerator.PrintToFile;
            }
            set
            {
    	        // Only a real change updates the generator and raises the notice, since file mode
    	        // decides whether the file name must be valid.
    	        if (this.PrintToFile != value)
                {
                    _reportGenerator.PrintToFile = value;
                    this.NotifyPropertyChanged("OK_ButtonEnabled");
                }
            }
        }

        public string FileName
        {
            get
            {
                return _reportGenerator.FileName;
            }
            set
            {
                // Null is ignored, so the name can't be set to null through this setter; an
                // unchanged value raises no notice.
                if (value != this.FileName && value != null)
                {
                    _reportGenerator.FileName = value;
                    this.NotifyPropertyChanged("OK_ButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Returns a name of at most 30 characters ending in .txt (case-insensitive check). A
        /// 40-character name without an extension is cut to 30, then to 26, and .txt is added,
        /// giving 30. 'report.TXT' is kept as it is, and a blank value gives out.txt.
        /// </summary>
        public string ValidateFileName(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return "out.txt";

            if (value.Length >= 30)
                value = value.Substring(0, 30);

            if (value.ToUpper().EndsWith(".TXT"))
                return value;

            // cut down to 26 chars to allow room for .txt
            if (value.Length >= 26)
                value = value.Substring(0, 26);
            return value + ".txt";
        }

        /// <summary>
        /// Set only by GenerateReportRecord after a successful create; the setter is writable only
        /// within this assembly.
        /// </summary>
        public int ReportId { get; internal set; }

        public IProviderDataProvider ProviderControlProvider { get; set; }
        
        public bool ShowExternalStaffMembers { get { return _dao.ShowExternalStaffMembers; } }

        /// <summary>
        /// Recomputed on every read; setters raise its change notice so bound controls read it
        /// again.
        /// </summary>
        public bool OK_ButtonEnabled
        {
            get
            {
                return IsValidState();
            }
        }

        public List<string> ProviderIds
        {
            get
            {
                return _reportGenerator.ProviderIds;
            }
            set
            {
                // Reference comparison: assigning a different list that holds the same ids still
                // counts as a change.
                if (ProviderIds != value)
                {
                    // The error text is captured before and after the assignment, so its notice
                    // fires only when the message actually changes, for example going from 89 to
                    // 90 selected ids.
                    var oldValue = ProviderSelectionErrorProviderText;
                    _reportGenerator.ProviderIds = value;
                    this.NotifyPropertyChanged("OK_ButtonEnabled");
                    if (ProviderSelectionErrorProviderText != oldValue)
                    {
                        this.NotifyPropertyChanged("ProviderSelectionErrorProviderText");
                    }
                }
            }
        }

        public bool AllProviderChecked
        {
            get
            {
                return _reportGenerator.AllProviders;
            }
            set
            {
                if (AllProviderChecked != value)
                {
                    _reportGenerator.AllProviders = value;
                    this.NotifyPropertyChanged("OK_ButtonEnabled");
                }
            }
        }
        /// <summary>
        /// Unlike the setters above, this one and ExternalUsersIncludedChecked raise no notice,
        /// since neither takes part in IsValidState.
        /// </summary>
        public bool InactiveIncludedChecked
        {
            get
            {
                return _reportGenerator.InactiveIncluded;
            }
            set
            {
                if (InactiveIncludedChecked != value)
                {
                    _reportGenerator.InactiveIncluded = value;
                }
            }
        }

        public bool ExternalUsersIncludedChecked
        {
            get
            {
                return _reportGenerator.ExternalUsersIncluded;
            }
            set
            {
                if (ExternalUsersIncludedChecked != value)
                {
                    _reportGenerator.ExternalUsersIncluded = value;
                }
            }
        }

        #endregion properties
        #region  validate method for PrintToFile or ProviderSelection

        /// <summary>
        /// Virtual so derived view models can add conditions; both the provider selection and the
        /// file name must pass.
        /// </summary>
        protected virtual bool IsValidState()
        {
            return ProviderSelectionIsValid() && PrintFileIsValid();
        }

        private bool ProviderSelectionIsValid()
        {
            // Checking all providers makes the selection valid even when the id list is null or
            // empty.
            return AllProviderChecked || (ProviderIds != null && ProviderIds.Count > 0);
        }

        private bool PrintFileIsValid()
        {
            if (PrintToFile)
            {
                // Only checked in file mode. It rejects blank names and any character from
                // Path.GetInvalidFileNameChars, so a name containing '/' fails.
                if (string.IsNullOrWhiteSpace(FileName) || FileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion validate method for PrintToFile or ProviderSelection

        #region Form Command and Properties

        public void ProcessReportGenerateCommand()
        {
            // Only file output prompts; answering No leaves the form open and generates nothing.
            if (this.PrintToFile)
            {
                if (
                    this._messageProvider.Show(new MessageDetails()
                    {
                        Buttons = MessageBoxButtons.YesNo,
                        Icon = MessageBoxIcon.Exclamation,
                        Title = "Audit Trail Report",
                        Text = "The Text file may contain protected health information.   Do you wish to continue?"
                    }) == DialogResult.Yes)
                {
                    GenerateReportRecord();
                    // Null-conditional, so closing is skipped when no view has set
                    // CloseViewFunction.
                    this.CloseViewFunction?.Invoke();
                }
            }
            else
            {
                GenerateReportRecord();
                this.CloseViewFunction?.Invoke();
            }
        }

        public bool DxPrintShouldBeLaunched
        {
            get
            {
                // True only in file mode with a valid file name.
                return this.PrintToFile && PrintFileIsValid();
            }
        }


        public string ProviderSelectionErrorProviderText
        {
            get
            {
                // Checked first, so with all providers off and no ids the missing-selection
                // message wins. That also means ProviderIds is non-null in the next branch,
                // because the selection passed with AllProviderChecked false. For example, 95 ids
                // give the warning and 89 give an empty text.
                if (!ProviderSelectionIsValid())
                {
                    return "You must select at least one user";
                }
                else if (!AllProviderChecked && ProviderIds.Count >= 90)
                {
                    return "90 or more users are selected.  All users will be included in the report.";
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        public CloseView CloseViewFunction { get; set; }
        #endregion Form Command and Properties
    }
}
