/*
 * Supplies the data behind the settings window. The view model creates a ProcCodeListSettings
 * stamped with server time and fills two dropdown lists with '<ALL>' followed by the DAO's
 * procedure codes. It writes each choice straight into that settings object. ISettingsViewModelDao
 * provides the server time and codes, so the view model can be built over another implementation.
 * Both constructors run Setup, and Settings is null until it has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Rallato.PORep;

namespace Rallato.Report.ProcCodeList
{
    public class SettingsViewModel
    {
        private readonly ISettingsViewModelDao _dao;
        private ProcCodeComboBoxModel _selectedComFrom;
        private ProcCodeComboBoxModel _selectedComTo;
        
        /// <summary>
        /// Passes through to Settings, so it works only after Setup has created that object.
        /// </summary>
        public DateTime ReportDate
        {
            get => Settings.ReportDate;
            set => Settings.ReportDate = value;
        }

        public ProcCodeListSettings Settings { get; set; }

        public List<ProcCodeComboBoxModel> FromProcCodeList { get; set; } = new List<ProcCodeComboBoxModel>();
        public List<ProcCodeComboBoxModel> ToProcCodeList { get; set; } = new List<ProcCodeComboBoxModel>();
        public List<ProcCodeComboBoxModel> ProcCodes { get; private set; }

        /// <summary>
        /// Orders the range by swapping the two codes when From is not below To in ordinal order.
        /// For example, From 'D3000' with To 'D1000' becomes 'D1000' to 'D3000'. A range with
        /// '&lt;ALL&gt;' at either end is left as it is, and equal codes stay equal.
        /// </summary>
        public void ValidateToAndFromProcedures()
        {
            // The originals are captured first because the swap overwrites FromCode before ToCode
            // is set.
            var t1 = Settings.FromCode;
            var t2 = Settings.ToCode;
            if (string.Equals(Settings.FromCode, "<ALL>") || string.Equals(Settings.ToCode, "<ALL>"))
            {
                return;
            }

            if (string.Compare(Settings.FromCode, Settings.ToCode, StringComparison.Ordinal) >= 0)
            {
                Settings.FromCode = t2;
                Settings.ToCode = t1;
            }
        }

        
        public bool ListDiagCodes
        {
            get => Settings.ListDiagnostic;
            set => Settings.ListDiagnostic = value;
        }
        
        public bool ListAmaCptCodes
        {
            get => Settings.ListAMA;
            set => Settings.ListAMA = value;
        }

        private void Setup()
        {
            Settings = new ProcCodeListSettings(_dao.GetServerTime());
            ReportDate = Settings.ReportDate;

            ProcCodes = _dao.GetProcedureCodes();

            // '<ALL>' is the first entry in each list and is the marker ReportGenerator treats as
            // an open end of the range.
            FromProcCodeList.Add(new ProcCodeComboBoxModel("<ALL>", ""));
            ToProcCodeList.Add(new ProcCodeComboBoxModel("<ALL>", ""));

            foreach (var p in ProcCodes)
            {
                FromProcCodeList.Add(new ProcCodeComboBoxModel(p.AdaCode, p.CodeDescription));
                ToProcCodeList.Add(new ProcCodeComboBoxModel(p.AdaCode, p.CodeDescription));
            }
        }

        public ProcCodeComboBoxModel SelectedComFrom
        {
            get => _selectedComFrom;
            set
            {
                _selectedComFrom = value;
                // Only the code reaches the settings; the description is only for display.
                Settings.FromCode  = value.AdaCode;
            }
        }

        public ProcCodeComboBoxModel SelectedComTo
        {
            get => _selectedComTo;
            set
            {
                _selectedComTo = value;
                Settings.ToCode  = value.AdaCode;
            }
        }

        public SettingsViewModel()
        {
            _dao = new SettingsViewModelDao();
            Setup();
        }

        public SettingsViewModel(ISettingsViewModelDao dao)
        {
            _dao = dao;
            Setup();
        }
    }

    public class ProcCodeComboBoxModel
    {
        public string AdaCode { get; set; }
        public string CodeDescription { get; set; }

        public ProcCodeComboBoxModel(string adaCode, string codeDescription)
        {
            AdaCode = adaCode;
            CodeDescription = codeDescription;
        }
    }

    public class SettingsViewModelDao : ISettingsViewModelDao
    {
        public DateTime GetServerTime()
        {
            return Persist.Core.Connection.GetTheServerTime();
        }

        public List<ProcCodeComboBoxModel> GetProcedureCodes()
        {
            // Sorted by code with the default string comparer before the dropdown entries are
            // built.
            var procedures = ProcedureCodeRecord.Load().OrderBy(x => x.ADACode).ToList();

            var procCodeList = new List<ProcCodeComboBoxModel>();

            foreach (var code in procedures)
            {
                procCodeList.Add(new ProcCodeComboBoxModel(code.ADACode, code.Description));
            }

            return procCodeList;
        }
    }
}
