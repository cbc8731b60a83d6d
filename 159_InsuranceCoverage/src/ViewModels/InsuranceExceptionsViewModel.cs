/*
 * Keeps the editable list of insurance exceptions for one carrier, either its in-network or its
 * out-of-network set, and supplies the flags that enable the screen's buttons. The constructor
 * loads the carrier, and Refresh then pulls the exceptions and a filtered procedure-code list.
 * Add, AddRangeOfExceptions, EditCell, split, confirmed removal and confirmed carrier copy each
 * set IsDirty and re-run Validate; the template copy sets IsDirty only. Validate and
 * GetChangedExceptions both reset and recompute the pairwise overlap flags on the shared
 * Exceptions rows. Removed rows move to a side list with Deleted set, and Save sends live and
 * removed rows together in one write.
 */
using Pelnero.Common.Entities;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Common.Insurance;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace InsuranceCoverage.ViewModels
{
    public class InsuranceExceptionsViewModel : BaseViewModel, IInsuranceExceptionsViewModel
    {
        #region Fields

        /// <summary>
        /// Starts true, so the view reports valid until Refresh computes the real value.
        /// </summary>
        bool _isValid = true;
        bool _isDirty;

        private readonly IInsuranceService _insuranceService;
        private readonly InsuranceCarrier _carrier;
        private List<InsException> _selectedExceptions = new List<InsException>();
        /// <summary>
        /// Rows removed since the last load or save, each marked Deleted. They are kept so Save can
        /// pass them to the writer alongside the live rows. Refresh and Save empty it, and
        /// CopyFromCarrier appends the whole replaced list.
        /// </summary>
        private readonly List<InsException> _deletedExceptions;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The carrier is loaded first, and a null result throws a DatabaseException before any
        /// exceptions are read. _deletedExceptions must exist before Refresh runs, because Refresh
        /// clears it.
        /// </summary>
        public InsuranceExceptionsViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, bool isEditMode, bool isOutOfNetworkMode) : base(invoker)
        {
            _insuranceService = insuranceService;
            IsEditMode = isEditMode;
            IsOutOfNetworkMode = isOutOfNetworkMode;
            _deletedExceptions = new List<InsException>();
            _carrier = _insuranceService.LoadCarrier(carrierId);

            if (_carrier == null)
            {
                throw new DatabaseException("Invalid Carrier Id");
            }

            Refresh();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The getter builds a new list on each read, so callers indexing it, such as
        /// SplitSelectedException, see a snapshot.
        /// </summary>
        public List<object> Selected
        {
            get { return _selectedExceptions.Cast<object>().ToList(); }
            set
            {
                // A null value becomes an empty list, never null. Intersect keeps only items still
                // present in Exceptions and drops duplicates, so a stale grid selection of rows
                // already removed cannot reach Delete or Split. The four enablement flags read
                // this list, hence the notifications.
                _selectedExceptions = (value is null ? null : value.Cast<InsException>().Intersect(Exceptions).ToList()) ?? new List<InsException>();

                NotifyPropertyChanged("DeleteEnabled");
                NotifyPropertyChanged("Split3WayEnabled");
                NotifyPropertyChanged("CopySelectedExceptionEnabled");
                NotifyPropertyChanged("EditEnabled");
            }
        }

        /// <summary>
        /// The setter raises a notification only on a real change.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty == value)
                {
                    return;
                }

                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Private set; callers change it only through Validate, which the edit methods invoke.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            private set
            {
                if (_isValid == value)
                {
                    return;
                }

                _isValid = value;
                NotifyPropertyChanged("IsValid");
            }
        }

        public List<InsException> Exceptions { get; set; }

        public List<ProcedureCode> ProcedureCodes { get; private set; }

        #endregion Properties

        #region Display Properties

        public bool DeleteEnabled
        {
            get { return IsEditMode && _selectedExceptions?.Count > 0; }
        }

        public bool Split3WayEnabled
        {
            // Needs exactly one selected row, and reads that row's stored IsExceptionValid flag
            // rather than calling IsValid. The flag is refreshed by Add and GetChangedExceptions.
            get { return IsEditMode && _selectedExceptions?.Count == 1 && _selectedExceptions[0].IsExceptionValid; }
        }

        public bool CopySelectedExceptionEnabled
        {
            get { return IsEditMode && _selectedExceptions?.Count == 1 && _selectedExceptions[0].IsExceptionValid; }
        }

        public bool EditEnabled
        {
            get { return IsEditMode && _selectedExceptions?.Count == 1; }
        }

        public bool AddEnabled
        {
            get { return IsEditMode; }
        }

        public bool CopyFromCarrierEnabled
        {
            get { return IsEditMode; }
        }

        public bool IsEditMode { get; set; }

        public bool IsOutOfNetworkMode { get; }

        public bool CopyTemplateExceptionsEnabled
        {
            // The template can only be applied to an empty list in edit mode, and only under the
            // USA business-rule region.
            get { return IsEditMode && !Exceptions.Any() && BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA; }
        }

        public bool CopyTemplateExceptionsVisible
        {
            // Hidden entirely in out-of-network mode or outside the USA region, even when Enabled
            // would be true.
            get { return !IsOutOfNetworkMode && BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA; }
        }

        #endregion  Display Properties

        #region Methods

        /// <summary>
        /// Replaces the list from storage for the current carrier and mode, and discards pending
        /// deletions. Diagnosis and multi codes are dropped from the procedure list, which is
        /// sorted by category and then by ADA code. IsDirty is cleared before validating, so a
        /// freshly loaded list is clean even if it fails validation.
        /// </summary>
        public void Refresh()
        {
            Exceptions = _insuranceService.GetExceptions(_carrier.CarrierId, IsOutOfNetworkMode);
            _deletedExceptions.Clear();

            ProcedureCodes =
                _insuranceService.GetProcedureCodes()
                    .Where(pc => !pc.IsDiagCode && !pc.IsMultiCode)
                    .OrderBy(pc => pc.CategoryId)
                    .ThenBy(pc => pc.ADACode)
                    .ToList();

            IsDirty = false;
            IsValid = Validate();
            NotifyPropertyChanged("Exceptions");
        }

        /// <summary>
        /// Writes only when dirty, and returns true in every case. Deleted rows travel in the same
        /// list as live ones; the writer tells them apart by their Deleted flag. Both the side list
        /// and the dirty flag are cleared after the write.
        /// </summary>
        public bool Save()
        {
            if (IsDirty)
            {
                _insuranceService.WriteExceptionsForCarrier(_carrier.CarrierId, Exceptions.Concat(_deletedExceptions).ToList(), IsOutOfNetworkMode);
                _deletedExceptions.Clear();
                IsDirty = false;
            }

            return true;
        }

        public void Add(InsException exception)
        {
            // The row's validity flag is stored before insertion, so Split3WayEnabled and
            // CopySelectedExceptionEnabled can read it. Those two are re-raised because the new
            // row may affect the current selection's state.
            exception.IsExceptionValid = exception.IsValid();
            Exceptions.Add(exception);
            IsDirty = true;
            IsValid = Validate();
            NotifyPropertyChanged("Split3WayEnabled");
            NotifyPropertyChanged("CopySelectedExceptionEnabled");
        }

        /// <summary>
        /// Returns false on the first row that fails its own IsValid check or overlaps another row.
        /// Row flags are not rewritten here, apart from the overlap flags set by
        /// CheckForOverlapping.
        /// </summary>
        private bool Validate()
        {
            CheckForOverlapping();

            foreach (var insException in Exceptions)
            {
                if (!insException.IsValid() || insException.IsOverlapped)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Recomputes each row's IsExceptionValid and returns rows whose flag flipped, together
        /// with every invalid or overlapped row. An overlapped row is forced to false after the
        /// comparison. For example, a valid row B that overlaps row C is not counted as changed,
        /// yet it is returned as invalid and stored as false. If the overlap is later removed, the
        /// next call sees false become true and returns B as changed.
        /// </summary>
        public IEnumerable<InsException> GetChangedExceptions()
        {
            var invalidExceptions = new List<InsException>();
            var changedExceptions = new List<InsException>();

            CheckForOverlapping();

            foreach (var insException in Exceptions)
            {
                var wasValid = insException.IsExceptionValid;
                insException.IsExceptionValid = insException.IsValid();

                if (wasValid != insException.IsExceptionValid)
                {
                    changedExceptions.Add(insException);
                }

                if (!insException.IsExceptionValid || insException.IsOverlapped)
                {
                    insException.IsExceptionValid = false;
                    invalidExceptions.Add(insException);
                }
            }

            return invalidExceptions.Union(changedExceptions).Distinct();
        }

        /// <summary>
        /// Clears every overlap flag first, so rows that no longer overlap lose a flag left from an
        /// earlier run. It then compares every unordered pair once through first &lt; second,
        /// marking both rows. For example, in [A, B, C] where only A intersects C, A and C are
        /// flagged and B is not. Cost grows with the square of the row count.
        /// </summary>
        private void CheckForOverlapping()
        {
            foreach (var insException in Exceptions)
            {
                insException.IsOverlapped = false;
            }

            for (var first = 0; first < Exceptions.Count; first++)
            {
                var firstException = Exceptions[first];

                for (var second = first + 1; second < Exceptions.Count; second++)
                {
                    var secondException = Exceptions[second];

                    if (firstException.IntersectsOrIncludes(secondException))
                    {
                        firstException.IsOverlapped = true;
                        secondException.IsOverlapped = true;
                    }
                }
            }
        }

        public bool RemoveExceptions(List<InsException> insExceptions)
        {
            // Singular wording is used for zero or one row, and plural for more than one.
            var text = "Delete the selected Exception entr" + (insExceptions.Count > 1 ? "ies" : "y") + "?";

            // Nothing changes when the user cancels, and the method returns false. On OK each row
            // is flagged Deleted, queued for Save and taken out of the live list.
            if (DisplayMessageBoxPresenter.Factory.Make().Display(text, "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                foreach (var insException in insExceptions)
                {
                    insException.Deleted = true;
                    _deletedExceptions.Add(insException);
                    Exceptions.Remove(insException);
                }

                IsDirty = true;
                IsValid = Validate();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike Add, this does not set each row's IsExceptionValid flag; only the list-wide
        /// IsValid is recomputed.
        /// </summary>
        public void AddRangeOfExceptions(List<InsException> getResults)
        {
            Exceptions.AddRange(getResults);
            IsDirty = true;
            IsValid = Validate();
        }

        /// <summary>
        /// Takes no arguments, so it only marks the list dirty and revalidates every row.
        /// </summary>
        public void EditCell()
        {
            IsDirty = true;
            IsValid = Validate();
        }

        /// <summary>
        /// Requires at least one selected row, since Selected[0] throws on an empty selection. The
        /// first clone gets SortValue plus "-", and in three-way mode it also loses its procedure
        /// range. A second clone, added only in three-way mode, keeps EndingProc but blanks
        /// BeginningProc and gets SortValue plus "+". With a SortValue of "5", the two-way split
        /// adds one "5-" row with the original range, and the three-way split adds "5-" and "5+".
        /// The original row stays in the list.
        /// </summary>
        public List<InsException> SplitSelectedException(bool splitInto3 = false)
        {
            var insExceptions = new List<InsException>();
            insExceptions.Add(((InsException)Selected[0]).Clone());

            if (splitInto3)
            {
                insExceptions[0].BeginningProc = string.Empty;
                insExceptions[0].EndingProc = string.Empty;
            }

            insExceptions[0].SortValue = ((InsException)Selected[0]).SortValue + "-";
            insExceptions[0].PartOfSplit = true;

            var copy = ((InsException)Selected[0]).Clone();

            if (splitInto3)
            {
                insExceptions.Add(copy);
                insExceptions[1].BeginningProc = string.Empty;
                insExceptions[1].SortValue = ((InsException)Selected[0]).SortValue + "+";
                insExceptions[1].PartOfSplit = true;
            }

            // This call appends the clones and marks the list dirty, and it revalidates. The
            // clones usually share the original's range, so they are likely to be flagged as
            // overlapping.
            AddRangeOfExceptions(insExceptions);

            return insExceptions;
        }

        public void CopyFromCarrier()
        {
            // In out-of-network mode the source is this same carrier's in-network list. Otherwise
            // the user picks a carrier, and cancelling that pick exits with no change.
            var carrier = IsOutOfNetworkMode ? _carrier : SharedSelectionController.Factory.Make().SelectCarrier();

            if (carrier == null)
            {
                return;
            }

            var text = "The current exceptions will be replaced with the " + (IsOutOfNetworkMode ? "In-Network exceptions" : "exceptions from the selected plan") + ".\r\n\r\nContinue?";

            if (DisplayMessageBoxPresenter.Factory.Make()
                .Display(text, "Copy Exceptions" + (IsOutOfNetworkMode ? string.Empty : " From Another Carrier"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Every current row is flagged Deleted and queued before Clear. Clear empties this
                // same list object, so the rows survive only because AddRange copied their
                // references into _deletedExceptions first.
                foreach (var insException in Exceptions)
                {
                    insException.Deleted = true;
                }

                _deletedExceptions.AddRange(Exceptions);
                Exceptions.Clear();
                // The in-network rows, requested with false, are always read regardless of mode,
                // and they replace the list reference.
                Exceptions = _insuranceService.GetExceptions(carrier.CarrierId, false);

                foreach (var insException in Exceptions)
                {
                    // The copied rows no longer keep their source ids, so they are distinct from
                    // the source carrier's stored rows.
                    insException.ExceptionId = 0;
                }


                // IsValid and the overlap flags are recomputed for the copied rows.
                IsDirty = true;
                IsValid = Validate();
                // IsDirty may already have been true, in which case its setter raises nothing;
                // this explicit notification fires regardless.
                NotifyPropertyChanged("IsDirty");
                NotifyPropertyChanged("Exceptions");
            }
        }

        #endregion Methods

        /// <summary>
        /// Appends a fixed set of 18 template rows, each covering a BeginningProc to EndingProc
        /// range with preset limit fields. Fields left unset keep the InsException defaults. No
        /// Validate call is made, so IsValid and the rows' validity and overlap flags keep their
        /// previous values until the next edit or GetChangedExceptions.
        /// </summary>
        public void CopyTemplateExceptions()
        {
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0120",
                EndingProc = "D0170",
                ServiceDescription = "Exams",
                FrequencyVal = 2,
                FrequencyType = 6,
                FrequencyPerVal = 1,
                FrequencyPerType = 4,
                SharesFreqVal = 1,
                Note = "Limited and Comp. count in this Frequency limit"
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0180",
                EndingProc = "D0180",
                ServiceDescription = "Comp Exam",
                FrequencyVal = 1,
                FrequencyType = 6,
                FrequencyPerVal = 2,
                FrequencyPerType = 4,
                SharesFreqVal = 1
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0210",
                EndingProc = "D0210",
                ServiceDescription = "FMX",
                FrequencyVal = 1,
                FrequencyType = 1,
                FrequencyPerVal = 5,
                FrequencyPerType = 4,
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0220",
                EndingProc = "D0230",
                ServiceDescription = "Periapicals",
                FrequencyVal = 4,
                FrequencyType = 1,
                FrequencyPerVal = 1,
                FrequencyPerType = 4,
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0270",
                EndingProc = "D0277",
                ServiceDescription = "BWXs",
                FrequencyVal = 1,
                FrequencyType = 1,
                FrequencyPerVal = 1,
                FrequencyPerType = 4,
                SameDayVal = 1,
                Note = "One set BWX per calendar year"
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D0330",
                EndingProc = "D0330",
                ServiceDescription = "Pano",
                FrequencyVal = 1,
                FrequencyType = 1,
                FrequencyPerVal = 3,
                FrequencyPerType = 4,
                SameDayVal = 1,
                Note = "Can't be taken on the same day as BWX"
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D1110",
                EndingProc = "D1120",
                ServiceDescription = "Prophy",
                FrequencyVal = 2,
                FrequencyType = 6,
                FrequencyPerVal = 12,
                FrequencyPerType = 3,
                Note = "Per Calendar Year",
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D1206",
                EndingProc = "D1206",
                ServiceDescription = "Fluoride",
                AgeMax = "16",
                FrequencyVal = 1,
                FrequencyType = 1,
                FrequencyPerVal = 6,
                FrequencyPerType = 3
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D1351",
                EndingProc = "D1351",
                ServiceDescription = "Sealants",
                AgeMax = "18",
                ConversOnlyFlags = ToothType.Molars,
                FrequencyVal = 1,
                FrequencyType = 2,
                FrequencyPerVal = 5,
                FrequencyPerType = 4
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D2330",
                EndingProc = "D2394",
                ServiceDescription = "Surface Rest",
                DowngradeFlags = ToothType.All,
                DowngradeProc = "D2140",
                FrequencyVal = 1,
                FrequencyType = 5,
                FrequencyPerVal = 5,
                FrequencyPerType = 4
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D2720",
                EndingProc = "D2794",
                ServiceDescription = "Crowns/FPD",
                WaitingPeriodValue = 1,
                WaitingPeriodType = 1,
                FrequencyVal = 1,
                FrequencyType = 5,
                FrequencyPerVal = 5,
                FrequencyPerType = 4,
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D4341",
                EndingProc = "D4342",
                ServiceDescription = "SRP Quads",
                FrequencyVal = 4,
                FrequencyType = 1,
                FrequencyPerVal = 2,
                FrequencyPerType = 4,
                SameDayVal = 1,
                Note = "Can only do 2 Quads in one day"
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D4381",
                EndingProc = "D4381",
                ServiceDescription = "Arestin",
                FrequencyVal = 3,
                FrequencyType = 2,
                FrequencyPerVal = 1,
                FrequencyPerType = 8,
                SameDayVal = 1,
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D4910",
                EndingProc = "D4910",
                ServiceDescription = "Perio Maint",
                FrequencyVal = 1,
                FrequencyType = 6,
                FrequencyPerVal = 4,
                FrequencyPerType = 3,
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D5110",
                EndingProc = "D5283",
                ServiceDescription = "Dentures/Part",
                FrequencyVal = 1,
                FrequencyType = 5,
                FrequencyPerVal = 10,
                FrequencyPerType = 4,
              });
            // This row sets a waiting period and a downgrade but no frequency fields.
            Exceptions.Add(new InsException
            {
                BeginningProc = "D6010",
                EndingProc = "D6050",
                ServiceDescription = "Implants",
                WaitingPeriodValue = 1,
                WaitingPeriodType = 1,
                DowngradeFlags = ToothType.All,
                DowngradeProc = "D5211"
            });
            Exceptions.Add(new InsException
            {
                BeginningProc = "D7111",
                EndingProc = "D7990",
                ServiceDescription = "Major",
                WaitingPeriodValue = 1,
                WaitingPeriodType = 1,
                FrequencyVal = 1,
                FrequencyType = 5,
                FrequencyPerVal = 5,
                FrequencyPerType = 4
            });

            Exceptions.Add(new InsException
            {
                BeginningProc = "D9940",
                EndingProc = "D9940",
                ServiceDescription = "Occlusal Guards",
                FrequencyVal = 1,
                FrequencyType = 1,
                FrequencyPerVal = 2,
                FrequencyPerType = 4,

            });

            // IsDirty is raised explicitly in case it was already true, because the setter
            // notifies only on a change.
            IsDirty = true;
            NotifyPropertyChanged("IsDirty");
            NotifyPropertyChanged("Exceptions");
        }
    }
}
