/*
 * Answers family-edit warning checks by delegating to the static FamilyEdit class in
 * Rallato.PORep.FamilyFile. Only the insurance check adds work of its own: it first collects the
 * patient's nonzero insured ids.
 */
using Rallato.Common.Patient;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc.Guestimate;

namespace FamilyEdit.Data {
    using System.Collections.Generic;

    public class FamilyEditWarningDao : IFamilyEditWarningDao {

        public FamilyEditWarningDao() {
          
        }

        public EPendingLedgerItems HasUnPaidClaim(EPatientEditFlavor editFlavor, int patId) {
            return Rallato.PORep.FamilyFile.FamilyEdit.HasUnPaidClaim(editFlavor, patId);
        }

        public EPendingLedgerItems PendingPatLedgerItems(
            EPatientEditFlavor editFlavor,
            int patId,
            int guarId) {
            return Rallato.PORep.FamilyFile.FamilyEdit.PendingPatLedgerItems(
                editFlavor,
                patId,
                guarId);
        }

        public bool HasInsurance(int patId) {
            return Rallato.PORep.FamilyFile.FamilyEdit.HasInsurance(GetInsuredIds(patId));
        }
        /// <summary>
        /// Adds up to four ids, in the order PrInsuredId, ScInsuredId, PrMedInsuredId,
        /// ScMedInsuredId, and skips zeros. A patient with none gives an empty list.
        /// </summary>
        public List<int> GetInsuredIds(int patId) {
            List<int> list = new List<int>();
            PatRecord patRecord = new PatRecord(patId, null);
            if (patRecord.PrInsuredId != 0)
                list.Add(patRecord.PrInsuredId);
            if (patRecord.ScInsuredId != 0)
                list.Add(patRecord.ScInsuredId);
            if (patRecord.PrMedInsuredId != 0)
                list.Add(patRecord.PrMedInsuredId);
            if (patRecord.ScMedInsuredId != 0)
                list.Add(patRecord.ScMedInsuredId);
            return list;
        }
    }
}
