using System;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Common.PORep;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// The rest of the patient record that the insurance estimator (InsEstimator) reads: the medical insureds,
    /// the relationships to the insureds, the insured ids taken from orphaned claims, and the lookups by
    /// guarantor, family insured and all insured patients (from the estimator's cache when it holds them).
    /// Records sort by guarantor, as the estimator's cached lookups expect.
    /// </summary>
    [DefineFilter(PatRecord.SELECT_BY_GUARID, "GuarId = ?", "@GuarId")]
    [DefineFilter(PatRecord.SELECT_BY_INSUREDID, "FamId = ? AND (PrimInsuredId = ? OR SecInsuredId = ?)", new string[] { "@FamId", "@PrimInsuredId", "@SecInsuredId" })]
    [DefineFilter(PatRecord.SELECT_ALL_INSURED, "PrimInsuredId <> ? OR SecInsuredId <> ?", new string[] { "@PrimInsuredId", "@SecInsuredId" })]
    public partial class PatRecord : IComparable<PatRecord>
    {
        internal const string SELECT_BY_GUARID = "SelectByGuarId";
        internal const string SELECT_BY_INSUREDID = "SelectByInsuredId";
        internal const string SELECT_ALL_INSURED = "LoadAllInsuredPatients";

        /// <summary>Insured of a sent claim that no longer matches the patient's primary insured.</summary>
        public int _orphanedClaimPrInsuredId;

        /// <summary>Insured of a sent claim that no longer matches the patient's secondary insured.</summary>
        public int _orphanedClaimScInsuredId;

        /// <summary>Set when the patient joined the guarantor's list only through an orphaned claim.</summary>
        public bool _patientWasAddedFromOrphanedClaim;

        [ColumnMapping("PrimMedInsuredId")]
        public int PrMedInsuredId { get; set; }

        [ColumnMapping("SecMedInsuredId")]
        public int ScMedInsuredId { get; set; }

        [ColumnMapping("PrimInsRel")]
        public ERelationToPatient PrInsRel { get; set; }

        [ColumnMapping("SecInsRel")]
        public ERelationToPatient ScInsRel { get; set; }

        [ColumnMapping("PrimMedInsRel")]
        public ERelationToPatient PrMedInsRel { get; set; }

        [ColumnMapping("SecMedInsRel")]
        public ERelationToPatient ScMedInsRel { get; set; }

        public void SetOrphanedClaimPrInsuredId(int insuredId) => _orphanedClaimPrInsuredId = insuredId;

        public void SetOrphanedClaimScInsuredId(int insuredId) => _orphanedClaimScInsuredId = insuredId;

        /// <summary>The primary insured, or, when the patient has none, the insured of an orphaned primary claim.</summary>
        public int GetPrimaryInsuredId() => PrInsuredId != 0 ? PrInsuredId : _orphanedClaimPrInsuredId;

        /// <summary>The secondary insured, or, when the patient has none, the insured of an orphaned secondary claim.</summary>
        public int GetSecondaryInsuredId() => ScInsuredId != 0 ? ScInsuredId : _orphanedClaimScInsuredId;

        /// <summary>The dental or the medical insured at the position (the kinds that v_insuredpatients numbers 0 and 1).</summary>
        public int GetInsuredIdAtPos(EInsurancePosition position, EInsCarrierFlag carrierType)
        {
            if (carrierType == EInsCarrierFlag.Dental)
                return GetInsuredIdAtPos(position);
            if (position == EInsurancePosition.Primary)
                return PrMedInsuredId;
            if (position == EInsurancePosition.Secondary)
                return ScMedInsuredId;
            return 0;
        }

        public static EntityCollection<PatRecord> SelectByGuarId(int guarId, EntityCollection<PatRecord> allPatients, IConnection con)
        {
            if (allPatients != null)
                return allPatients.Filter(p => p.GuarId == guarId);
            return EntityCollection<PatRecord>.LoadByFilter(con, SELECT_BY_GUARID, guarId);
        }

        /// <summary>The family's patients that have the insured at the primary or the secondary position.</summary>
        public static EntityCollection<PatRecord> SelectByInsuredId(IConnection con, int insuredId, int famId, EntityCollection<PatRecord> allPatients)
        {
            if (allPatients != null)
                return allPatients.Filter(p => p.FamilyId == famId && (p.PrInsuredId == insuredId || p.ScInsuredId == insuredId));
            return EntityCollection<PatRecord>.LoadByFilter(con, SELECT_BY_INSUREDID, famId, insuredId, insuredId);
        }

        /// <summary>Every patient with a primary or a secondary insured.</summary>
        public static EntityCollection<PatRecord> LoadAllInsuredPatients(IConnection con)
        {
            return EntityCollection<PatRecord>.LoadByFilter(con, SELECT_ALL_INSURED, 0, 0);
        }

        int IComparable<PatRecord>.CompareTo(PatRecord other) => GuarId.CompareTo(other.GuarId);
    }
}
