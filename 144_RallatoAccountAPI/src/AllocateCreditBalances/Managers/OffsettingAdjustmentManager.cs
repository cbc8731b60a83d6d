using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.Data;
using Rallato.Common;
using Rallato.PORep.FamilyFile;
using Rallato.Persist.Core;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    /// <summary>
    /// Gathers the linked set of offsetting adjustments behind one adjustment so they can be undone
    /// together.
    /// </summary>
    public class OffsettingAdjustmentManager
    {
        public bool OffsettingAdjustmentsEqualZero { get; }
        public bool OffsettingAdjustmentsHaveSameGuar { get; }

        private List<IAdjustmentModel> _adjustmentModels;

        public EntityLinkType AdjustmentLinkType { get; private set; }

        private readonly IAdjustmentModel _adjModelToDelete;

        public OffsettingAdjustmentManager(int adjustmentId)
        {
            // LoadAdjustment may return null; the later checks then see a null adjustment list.
            _adjModelToDelete = AdjustmentsDao.LoadAdjustment(adjustmentId);

            LoadOffsettingAdjustmentsToDelete();

            // These checks enumerate _adjustmentModels, which stays null when the adjustment is
            // missing or has id zero; a null list is treated as empty.
            OffsettingAdjustmentsEqualZero = OffsettingAdjustmensAreZero();

            OffsettingAdjustmentsHaveSameGuar = DoOffsettingAdjustmentsHaveSameGuar();
        }

        public List<IAdjustmentModel> AdjustmentsToDeleteView
        {
            get
            {
                var returnValue = new List<IAdjustmentModel>();
                returnValue.AddRange(_adjustmentModels ?? Enumerable.Empty<IAdjustmentModel>());
                return returnValue;
            }
        }

        private bool OffsettingAdjustmensAreZero()
        {
            decimal total = 0.0M;

            // An empty set also sums to zero and counts as balanced.
            foreach (var adjMidel in _adjustmentModels ?? Enumerable.Empty<IAdjustmentModel>())
            {
                total += adjMidel.Amount;
            }

            return total == 0;
        }

        private bool DoOffsettingAdjustmentsHaveSameGuar()
        {
            // Zero marks "not yet seen", so an adjustment with guarantor id zero would be replaced
            // by the next one's id.
            int guarId = 0;
            var resultToReturn = true;
            foreach (var adjMidel in _adjustmentModels ?? Enumerable.Empty<IAdjustmentModel>())
            {
                if (guarId == 0)
                    guarId = adjMidel.GuarId;

                if (guarId != adjMidel.GuarId)
                {
                    resultToReturn = false;
                    break;
                }
            }

            return resultToReturn;
        }

        private void LoadOffsettingAdjustmentsToDelete()
        {
            if (_adjModelToDelete != null && _adjModelToDelete.AdjustmentId != 0)
            {
                var allRecordsTiedToId = EntityLinkRecord.LoadAllRecordsTiedToEntityId(_adjModelToDelete.AdjustmentId, EntityLinkType.OffsettingAdjustments);
                // Multi-payment links are tried first; provider-payment links are only a fallback.
                if (allRecordsTiedToId.Count == 0)
                {
                    allRecordsTiedToId = EntityLinkRecord.LoadAllRecordsTiedToEntityId(_adjModelToDelete.AdjustmentId, EntityLinkType.OffsettingAdjustments);
                }

                foreach (var record in allRecordsTiedToId)
                {
                    AdjustmentLinkType = record.LinkType;

                    var adjustmentModel = AdjustmentsDao.LoadAdjustment(record.ItemId);
                    // Linked ids that no longer load, or that have no patient, are skipped.
                    if (adjustmentModel != null && adjustmentModel.PatId != 0)
                    {
                        AddAdjustmentModel(adjustmentModel);
                    }
                }

                if (_adjustmentModels == null || _adjustmentModels.Count < 1)
                {
                    // With no usable links, every offsetting adjustment for the same guarantor and
                    // date is taken instead, which may include adjustments from other runs on that
                    // day.
                    _adjustmentModels = AdjustmentsDao.LoadOffsettingAdjustmentsByGuarAndDate(_adjModelToDelete.GuarId, _adjModelToDelete.Date);
                }
            }
        }

        private void AddAdjustmentModel(IAdjustmentModel model)
        {
            if (_adjustmentModels == null)
                _adjustmentModels = new List<IAdjustmentModel>();

            _adjustmentModels.Add(model);
        }

        /// <summary>
        /// Deletes list of offsetting adjustments from the database
        /// </summary>
        /// <param name="listToDelete"></param>
        /// <returns>bool</returns>
        public bool DeleteOffsettingAdjustments(List<IAdjustmentModel> listToDelete)
        {
            var resultToReturn = true;
            // The sum is of the passed list, which may differ from the loaded set that decides
            // whether the audit line is written.
            var totalSum = listToDelete.Select(x => x.Amount).Sum();
            if (_adjustmentModels == null)
            {
                System.Console.WriteLine($"[W] _adjustmentModels = null");
                return false;
            }

            // If the provider being undone includes a bunch of adjustments that
            // net to zero, then skip this function, otherwise, we want to
            // send a notification about writing to this provider's balance
            // this is not reported on the Receivables by Providers report
            if (!OffsettingAdjustmentsEqualZero)
            {
                // The balanced check is from load time and uses the loaded set, not listToDelete.
                SendToAuditTrail(listToDelete.Count, $"{totalSum:0.00}");
            }

            foreach (var transfer in listToDelete)
            {
                // Each delete runs on its own with no shared transaction and no result check, so a
                // failure partway leaves some adjustments deleted; the method still returns true.
                AdjustmentsDao.DeleteAdjustment(transfer);
                AdjustmentsDao.DeleteEntityLink(transfer);
            }
            return resultToReturn;
        }

        // If we are un-doing an allocate balance transfer, or allocate credit adjustment how much we are un-doing should be reported
        // on the Receivables by Providers report.   Not doing so could lead provider balances to look very different from what was expected.
        private void SendToAuditTrail(int adjustmentCount, string total)
        {
            // Audit log key used for adjustment deletions.
            const int ADJUSTMENT_DELETION_KEY = 4;
            var mgr = new Manager();
            var vAfterImage =
                $"{adjustmentCount} Non-Zero offsetting adjustments deleted totaling {total}";
            const string vBeforeImage = "<DELETING Non-Zero offsetting adjustments>";
            mgr.CreateConnection().WriteAuditLog(ADJUSTMENT_DELETION_KEY, vAfterImage, vBeforeImage, true);
        }
    }
}
