/*
 * Adapts an IAllocationExtendedElement, which holds the live allocation settings of a transaction,
 * into the data the split-allocation presenter reads. The constructor snapshots the allocation as
 * it stands then, and IsInOriginalState later compares a new selection against that snapshot. The
 * other properties read the wrapped element live. The provider list is loaded once from the system
 * user cache and the family member list once from the element, and both are then reused for the
 * life of this object. SelectedFamilyMember reads the cached member list directly, so
 * GetFamilyMembers must have run before it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist;
using Rallato.POAssist.Account;
using Rallato.Common.Finance;
using Rallato.Common.Patient;

namespace Rallato.AccountAPI.Payments.DataSources
{
    public class SplitAllocationSelectionData : ISplitAllocationSelectionData
    {
        /// <summary>
        /// Plain carrier of the four allocation values; it serves both as the stored snapshot here
        /// and as the presenter's description of the current selection.
        /// </summary>
        internal class AllocationElementData : IPaymentAllocationElement
        {
            #region Constructors
            public AllocationElementData(string specificProv, int specificPatId,
                                         EPaymentAllocationType eAllocType, EPaymentSplitMethod eSplitMethod)
            {
                ApplyToSpecificPatient = specificPatId;
                ProviderId = specificProv;
                PaymentAllocationType = eAllocType;
                PaymentSplitMethod = eSplitMethod;
            } 
            #endregion
            
            #region IAllocationElement
            public string ProviderId { get; set; }

            public int ApplyToSpecificPatient { get; set; }

            public EPaymentAllocationType PaymentAllocationType { get; set; }

            public EPaymentSplitMethod PaymentSplitMethod { get; set; }
            #endregion IAllocationsElement
        }        

        #region Private Members

        /// <summary>
        /// Copied in the constructor from value-type and string properties, so later changes to
        /// _manager do not reach it.
        /// </summary>
        readonly AllocationElementData _originalData;
        readonly IAllocationExtendedElement _manager;

        /// <summary>
        /// Both stay null until first requested and are then reused.
        /// </summary>
        IList<IProviderDisplayData> _providers;
        IList<IPatientDisplayData> _familyMembers;        
        #endregion

        #region Constructors
        public SplitAllocationSelectionData(IAllocationExtendedElement dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentException("Data source object can't be null.");
            }

            _manager = dataSource;
            _originalData = new AllocationElementData(_manager.ProviderId, 
                                                      _manager.ApplyToSpecificPatient,
                                                      _manager.PaymentAllocationType,
                                                      _manager.PaymentSplitMethod);
        } 
        #endregion

        #region SplitAllocationSelectionPresenter.IDataSource

        public IPatientDisplayData SelectedFamilyMember
        {
            // Matches the element's current patient ID; returns null when no loaded member has
            // that ID, for example when the ID is 0.
            get { return _familyMembers.FirstOrDefault(pat => pat.ID == _manager.ApplyToSpecificPatient); }
        }

        public IProviderDisplayData SelectedProvider 
        {
            // Compares the element's current provider ID by string equality with the loaded rows;
            // returns null when none matches, such as for an empty ID.
            get { return Providers.FirstOrDefault(prov => prov.ID == _manager.ProviderId); }
        }

        public IList<IProviderDisplayData> Providers
        {
            get
            {
                if (_providers == null)
                {
                    _providers = LoadProviders();
                }
                return _providers;
            }         
        }

        #endregion

        #region SplitAllocationSelectionPresenter.IDataSource extensions

        public bool IsExistingTransaction { get { return _manager.IsExistingTransaction; } }

        public bool IsClaimContext { get { return _manager.IsClaimContext; } }

        public IList<IProviderDisplayData> GetProviders(bool includeInactive)
        {
            if (includeInactive)
            {
                // ToList returns a new list holding the same cached rows, so callers may change
                // the list without touching the cache, and reference comparisons against earlier
                // rows still succeed.
                return Providers.ToList();
            }

            // With includeInactive false, an inactive provider can only be reached through a call
            // with true.
            return Providers.Where(prov => !prov.IsInactive).ToList();
        }
        
        public IList<IPatientDisplayData> GetFamilyMembers()
        {
            // Note: by this moment it is garanteed that TransactionManager.FamilyMembers collection is ready
            if (_familyMembers == null)
            {
                // Keeping the selected archived patient lets SelectedFamilyMember still find it.
                _familyMembers = _manager.FamilyMembers.
                    // ignore archived patients commpletely, except the one that is selected atm
                    Where(p => (p.Status != EPatientStatus.Archived) || 
                            (p.PatientId == _manager.ApplyToSpecificPatient)).
                    Select(PatientDisplayData.FromPatient).ToList<IPatientDisplayData>();
            }

            return _familyMembers;
        }
       
        #endregion
    
        #region Private Methods
        private IList<IProviderDisplayData> LoadProviders()
        {
            var res = new List<IProviderDisplayData>();
            // Only users of the primary and secondary provider types become rows, each built from
            // the provider ID and the inactive flag.
            foreach (var prov in RallatoSysCache.Users.All)
            {
                if (prov.Type == Common.Progress.EProviderType.PrimaryProvider ||
                        prov.Type == Common.Progress.EProviderType.SecondaryProvider)
                {
                    res.Add(new ProviderDisplayData(prov.ProviderId, prov.Inactive));
                }
            }
            return res;
        }       

        #endregion

        #region Public Methods
        /// <summary>
        /// Reports whether newData matches the snapshot in the fields that count for its allocation
        /// type. For example, two non-split selections of the same type and split method with
        /// providers "A" and "B" give false, while two identical split-type selections that differ
        /// only in provider give true.
        /// </summary>
        public bool IsInOriginalState(IPaymentAllocationElement newData)
        {
            bool equal = true;

            bool splitsAreEqual = newData.PaymentSplitMethod == _originalData.PaymentSplitMethod;
            // A leftover split method never counts as a change when the new type is not a split
            // type.
            if (!splitsAreEqual && !newData.PaymentAllocationType.IsSplitType())
            {
                splitsAreEqual = true;
            }

            // A differing type or relevant split method settles the result at once; only when both
            // match are the patient and provider compared.
            if ((newData.PaymentAllocationType != _originalData.PaymentAllocationType) || !splitsAreEqual)
            {
                equal = false;
            }
            else if ((newData.PaymentAllocationType == EPaymentAllocationType.BySpecificPatient) &&
                        (newData.ApplyToSpecificPatient != _originalData.ApplyToSpecificPatient))
            {
                // The patient ID is compared only for BySpecificPatient, so under any other type a
                // patient change alone is not detected here.
                equal = false;
            }
            else if (!newData.PaymentAllocationType.IsSplitType() && 
                        (newData.ProviderId != _originalData.ProviderId))
            {
                // The provider ID is compared only for non-split types, so under a split type a
                // provider change alone is not a change.
                equal = false;
            }            

            return equal;
        }        
        #endregion

        #region ISplitAllocationSelectionData
        /// <summary>
        /// These three read the wrapped element live, not the snapshot.
        /// </summary>
        public EPaymentAllocationType PaymentAllocationType { get{ return _manager.PaymentAllocationType; }}

        public bool IsInHistory { get { return _manager.IsHistoryPayment; } }

        public EPaymentSplitMethod PaymentSplitMethod { get { return _manager.PaymentSplitMethod; } }

        #endregion
    }
}
