/*
 * Presents one insurance carrier's plan details for viewing and editing. It holds the loaded
 * carrier, and each editable setter writes straight into it and marks the model dirty. Refresh
 * reloads the carrier, derives two checkbox states from the stored values, and raises
 * notifications for the bound properties. Save applies those checkbox states to the carrier and
 * persists it in one call, only when dirty. The participating-provider command opens a separate
 * window and then copies two refreshed fields back onto the held carrier, leaving unsaved edits in
 * place.
 */
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Common.Insurance;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace InsuranceCoverage.ViewModels
{
    public class InsurancePlanDetailViewModel : BaseViewModel, IInsurancePlanViewModel
    {
        private readonly IInsuranceService _insuranceService;
        private readonly int _carrierId;
        private InsuranceCarrier _carrier;
        private bool _isDirty;
        private bool _claimDeadlineChecked;
        private bool _lastContactedDateChecked;
        private ICommand _launchCommand;

        #region Constructor

        /// <summary>
        /// IsOutOfNetworkAvailable is set from the region before Refresh runs. Refresh throws a
        /// DatabaseException for an unknown carrier id, so construction fails in that case.
        /// </summary>
        public InsurancePlanDetailViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, bool isEditMode) : base(invoker)
        {
            IsOutOfNetworkAvailable = BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA;
            _insuranceService = insuranceService;
            _carrierId = carrierId;
            IsEditMode = isEditMode;
            Refresh();
        }

        #endregion Constructor

        #region Properties

        public bool IsEditMode { get; set; }

        public bool IsOutOfNetworkAvailable { get; private set; }

        /// <summary>
        /// These read-only getters fall back to 0 or an empty string whenever no carrier is held.
        /// </summary>
        public int CarrierId { get { return _carrier?.CarrierId ?? 0; } }

        public string CarrierName { get { return _carrier?.CarrierName ?? string.Empty; } }

        public string Group { get { return _carrier?.Group ?? string.Empty; } }

        public string GroupNum { get { return _carrier?.GroupNum ?? string.Empty; } }

        public string Phone { get { return _carrier?.Phone ?? string.Empty; } }

        public string Ext { get { return _carrier?.Ext ?? string.Empty; } }

        public string Contact { get { return _carrier?.Contact ?? string.Empty; } }

        public string WebPage { get { return _carrier?.WebPage ?? string.Empty; } }

        public string Fax { get { return _carrier?.FaxNumber ?? string.Empty; } }

        public string Email { get { return _carrier?.Email ?? string.Empty; } }

        public DateTime? LastContacted
        {
            get { return _carrier?.ContactedDate; }
            // Each editable setter ignores a missing carrier or an unchanged value, writes the
            // change into _carrier and sets IsDirty. No notification for the property itself is
            // raised, only the ones from IsDirty.
            set
            {
                if (_carrier == null || _carrier.ContactedDate == value)
                {
                    return;
                }

                _carrier.ContactedDate = value;
                IsDirty = true;
            }
        }

        public string ContactedBy
        {
            get { return _carrier?.ContactBy ?? string.Empty; }
            set
            {
                if (_carrier == null || _carrier.ContactBy == value)
                {
                    return;
                }

                _carrier.ContactBy = value;
                IsDirty = true;
            }
        }

        public string Representative
        {
            get { return _carrier?.Representative ?? string.Empty; }
            set
            {
                if (_carrier == null || _carrier.Representative == value)
                {
                    return;
                }

                _carrier.Representative = value;
                IsDirty = true;
            }
        }

        public EligibilityCoverageLevel CoverageLevel
        {
            get { return _carrier?.CoverageLevel ?? EligibilityCoverageLevel.PrimaryPlan; }
            set
            {
                if (_carrier == null || _carrier.CoverageLevel == value)
                {
                    return;
                }

                _carrier.CoverageLevel = value;
                IsDirty = true;
            }
        }

        public RenewalMonths RenewalMonth
        {
            get { return _carrier?.RenewalMonth ?? RenewalMonths.None; }
            set
            {
                if (_carrier == null || _carrier.RenewalMonth == value)
                {
                    return;
                }

                _carrier.RenewalMonth = value;
                IsDirty = true;
            }
        }

        public PlanType PlanType
        {
            get { return _carrier?.PlanType ?? PlanType.Indemnity; }
            set
            {
                if (_carrier == null || _carrier.PlanType == value)
                {
                    return;
                }

                _carrier.PlanType = value;
                IsDirty = true;
            }
        }

        public bool CobVisible
        {
            get { return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA; }
        }

        public BlankYesNo OonBenefits
        {
            get { return _carrier?.OONBenefits ?? BlankYesNo.Blank; }
            set
            {
                if (_carrier == null || _carrier.OONBenefits == value)
                {
                    return;
                }

                _carrier.OONBenefits = value;
                IsDirty = true;
            }
        }
        public CoordinationOfBenefits Cob
        {
            get { return _carrier?.COB ?? CoordinationOfBenefits.None; }
            set
            {
                if (_carrier == null || _carrier.COB == value)
                {
                    return;
                }

                _carrier.COB = value;
                IsDirty = true;
            }
        }

        public int WaitingPeriod
        {
            get { return _carrier?.WaitingPeriod ?? 0; }
            set
            {
                if (_carrier == null || _carrier.WaitingPeriod == value)
                {
                    return;
                }

                _carrier.WaitingPeriod = value;
                IsDirty = true;
            }
        }

        public int MaxAge
        {
            get { return _carrier?.MaxAge ?? 0; }
            set
            {
                if (_carrier == null || _carrier.MaxAge == value)
                {
                    return;
                }

                _carrier.MaxAge = value;
                IsDirty = true;
            }
        }

        public BlankYesNo MissingToothClause
        {
            get { return _carrier?.MissingToothClause ?? BlankYesNo.Blank; }
            set
            {
                if (_carrier == null || _carrier.MissingToothClause == value)
                {
                    return;
                }

                _carrier.MissingToothClause = value;
                IsDirty = true;
            }
        }

        public PaidOn PaidOn
        {
            get { return _carrier?.PaidOn ?? PaidOn.None; }
            set
            {
                if (_carrier == null || _carrier.PaidOn == value)
                {
                    return;
                }

                _carrier.PaidOn = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// This checkbox state is kept separately from the carrier. Save reads it: when it is
        /// unchecked, the deadline type is reset to Unknown while the deadline value is left as it
        /// is.
        /// </summary>
        public bool ClaimDeadlineChecked
        {
            get { return _claimDeadlineChecked; }
            set
            {
                if (_claimDeadlineChecked == value) { return; }
                _claimDeadlineChecked = value;
                IsDirty = true;

                NotifyPropertyChanged("ClaimDeadlineChecked");
            }
        }

        public int ClaimDeadlineValue
        {
            // The stored DeadlineValues enum is exposed as an int. The setter casts any incoming
            // int back to the enum.
            get { return (int)(_carrier?.ClaimDeadlineValue ?? 0); }
            set
            {
                if (_carrier == null || (int)_carrier.ClaimDeadlineValue == value)
                {
                    return;
                }

                _carrier.ClaimDeadlineValue = (DeadlineValues)value;
                IsDirty = true;
            }
        }

        public ClaimDeadline ClaimDeadlineType
        {
            get { return _carrier?.ClaimDeadlineType ?? ClaimDeadline.Unknown; }
            set
            {
                if (_carrier == null || _carrier.ClaimDeadlineType == value)
                {
                    return;
                }

                _carrier.ClaimDeadlineType = value;
                IsDirty = true;
            }
        }

        public bool ProviderParticipation
        {
            get { return _carrier?.ProviderParticipation ?? false; }
        }

        /// <summary>
        /// The service is queried again on every read; nothing is cached.
        /// </summary>
        public List<string> ProvStaffList
        {
            get { return _insuranceService.GetProvStaffList(); }
        }

        /// <summary>
        /// Derived from whether a contacted date exists. Save copies it into the carrier's
        /// LastContactedOnIsChecked, and no notification for this property is raised here.
        /// </summary>
        public bool LastContactedIsChecked
        {
            get { return _lastContactedDateChecked; }
            set
            {
                if (_lastContactedDateChecked == value) { return; }
                _lastContactedDateChecked = value;
                IsDirty = true;
            }
        }

        public string ParticipatingProviderText => ProviderParticipation ? "Applies" : "Does not apply";

        /// <summary>
        /// ICommand to launch ParticipatingProviderDetail form
        /// </summary>
        public ICommand LaunchParticipatingProviderViewCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _launchCommand ?? (_launchCommand = CommandFactory.Make(LaunchParticipatingProviderView));
            }
        }

        private void LaunchParticipatingProviderView()
        {
            //Create new blank controller to launch Participating Providers window
            ParticipatingProviderController.Factory.Make().Execute(_carrier.CarrierId);

            //Reload the carrier to refresh timestamp and modified ParticipatingProviders data
            var tempCarrier = _insuranceService.LoadCarrier(_carrier.CarrierId);
            // Only the timestamp and the participation flag are taken from the fresh copy, so
            // edits pending in _carrier are not overwritten. The participation text is re-raised
            // because it depends on that flag.
            _carrier.OrigTimestamp = tempCarrier.OrigTimestamp;
            _carrier.ProviderParticipation = tempCarrier.ProviderParticipation;
            NotifyPropertyChanged("ParticipatingProviderText");
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Persists the whole carrier only when dirty, and always returns true. An unchecked claim
        /// deadline forces the type to Unknown before saving. The last-contacted checkbox is copied
        /// onto the carrier so SaveCarrier sees the current box state.
        /// </summary>
        public bool Save()
        {
            if (IsDirty)
            {
                if (!ClaimDeadlineChecked)
                {
                    _carrier.ClaimDeadlineType = ClaimDeadline.Unknown;
                }

                _carrier.LastContactedOnIsChecked = LastContactedIsChecked;
                _insuranceService.SaveCarrier(_carrier);
                IsDirty = false;
            }

            return true;
        }

        public void Refresh()
        {
            // This replaces _carrier, which discards any unsaved edits on the old instance.
            _carrier = _insuranceService.LoadCarrier(_carrierId);

            if (_carrier == null)
            {
                throw new DatabaseException("Invalid Carrier Id");
            }
            // Both checkbox states are written to their fields rather than through their setters,
            // so loading does not mark the model dirty. The deadline box counts as checked only
            // when the value is non-zero and the type is not Unknown. For example, a value of 0
            // with a known type loads unchecked.
            _lastContactedDateChecked = _carrier.ContactedDate.HasValue;
            _claimDeadlineChecked = _carrier.ClaimDeadlineValue != 0 && _carrier.ClaimDeadlineType != ClaimDeadline.Unknown;

            NotifyPropertyChanged("CarrierName");
            NotifyPropertyChanged("ClaimDeadlineType");
            NotifyPropertyChanged("ClaimDeadlineValue");
            NotifyPropertyChanged("ClaimDeadlineChecked");
            NotifyPropertyChanged("Cob");
            NotifyPropertyChanged("Contact");
            NotifyPropertyChanged("ContactedBy");
            NotifyPropertyChanged("CoverageLevel");
            NotifyPropertyChanged("Ext");
            NotifyPropertyChanged("Group");
            NotifyPropertyChanged("GroupNum");
            NotifyPropertyChanged("LastContacted");
            NotifyPropertyChanged("LastContactedIsChecked");
            NotifyPropertyChanged("MaxAge");
            NotifyPropertyChanged("MissingToothClause");
            NotifyPropertyChanged("OonBenefits");
            NotifyPropertyChanged("PaidOn");
            NotifyPropertyChanged("ParticipatingProviderText");
            NotifyPropertyChanged("Phone");
            NotifyPropertyChanged("PlanType");
            NotifyPropertyChanged("RenewalMonth");
            NotifyPropertyChanged("Representative");
            NotifyPropertyChanged("WaitingPeriod");
            NotifyPropertyChanged("WebPage");

            // This runs after the notifications. IsDirty always raises IsValid, and raises IsDirty
            // only if the model was dirty before.
            IsDirty = false;
        }

        #endregion Methods

        #region IDirtySupport Members

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                // IsValid is raised on every set, before the equality check, so it fires even when
                // the dirty state does not change.
                NotifyPropertyChanged("IsValid");

                if (_isDirty == value)
                {
                    return;
                }

                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Validation for this view never fails.
        /// </summary>
        public bool IsValid => true;

        #endregion IDirtySupport Members

        #region Date Format

        /// <summary>
        /// The format is fetched from the region settings on every read.
        /// </summary>
        public string DateFormat => RegionSpecificStringGetter.GetDateFormat();
        #endregion
    }
}
