using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Production;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.TaxDiscount;

namespace Rallato.POAssist
{
    /// <summary>
    /// The claim as the e-claims builder (266) reads it: its row of admin.claim, its procedures
    /// (ClaimProceduresX_view with their fullproclog surfaces, teeth and dates), the patient, the
    /// subscriber (the insured party) and the carrier.
    /// </summary>
    public partial class Claim : IClaim
    {
        private const byte SOF_BOTH = 0x01;
        private const byte SOF_ASN_OF_BENEFITS = 0x02;
        private const byte SOF_REL_OF_INFO = 0x03;
        private const int NOTE_INSCLAIM = 11;

        private List<IClaimProcedureContainer> claimProcedures;
        private ClaimPatient patient;
        private ClaimPatient subscriber;
        private InsuranceCarrier insurance;
        private string note;
        private string subscriberId;
        private IConnection connection;

        public Claim()
        {
            record = new ClaimRecord();
            Procedures = new List<ProcedureContainer>();
        }

        public void Load(int claimId, IConnection connection)
        {
            var loaded = new Claim(claimId, connection);
            record = loaded.record;
            Procedures = loaded.Procedures;
            this.connection = connection;
            claimProcedures = null;
            patient = subscriber = null;
            insurance = null;
            note = subscriberId = null;
        }

        private IConnection Connection => connection ?? (connection = Manager.GetNewConnection());

        public IEnumerable<IClaimProcedureContainer> ClaimProcedures => claimProcedures ?? (claimProcedures = LoadProcedures());

        public IClaimPatient ClaimPatient => patient ?? (patient = Rallato.POAssist.ClaimPatient.Load(record.PatientId, record.RelationToSubscriber, Connection));

        public IClaimPatient ClaimSubscriber => subscriber ?? (subscriber = Rallato.POAssist.ClaimPatient.Load(record.InsPartyId, record.RelationToSubscriber, Connection));

        public int ClaimInfoId => record.ClaimInfoId;
        public string ClaimGUID => record.ClaimGUID;
        public decimal TotalBilled => record.TotalBilled;
        public decimal TotalReceived => record.TotalReceived;
        public string ClaimRenderingProvider => record.RenderingProviderId;
        public string ClaimPayToProvider => record.PayToProviderId;
        public string ClaimBillingProvider => record.ProviderId;
        public EClaimType ClaimType => record.Type;
        public DateTime DateCreated => record.DateOfClaim;
        public DateTime ReSentDate => record.ReSentDate;
        public DateTime VoidedDate => record.VoidedDate;
        public byte ClaimProviderSignatureOnFile => record.SigOnFile;
        public bool SignatureOnFile_AssignmentOfBenefits => record.SigOnFile == SOF_BOTH || record.SigOnFile == SOF_ASN_OF_BENEFITS;
        public bool SignatureOnFile_ReleaseOfInformation => record.SigOnFile == SOF_BOTH || record.SigOnFile == SOF_REL_OF_INFO;
        public int PatientId => record.PatientId;
        public int PrimClaimID => record.PrimClaimId;
        public bool IsDental => record.InsType == EClaimInsType.PrimaryDentalClaim || record.InsType == EClaimInsType.SecondaryDentalClaim;
        public string DentalDiagnosticCodes1 => record.DentalDiagnosticCodes1;
        public string DentalDiagnosticCodes2 => record.DentalDiagnosticCodes2;
        public string DentalDiagnosticCodes3 => record.DentalDiagnosticCodes3;
        public string DentalDiagnosticCodes4 => record.DentalDiagnosticCodes4;
        public string MedicalDiagnosticCodes1 => record.MedicalDiagnosticCodes1;
        public string MedicalDiagnosticCodes2 => record.MedicalDiagnosticCodes2;
        public string MedicalDiagnosticCodes3 => record.MedicalDiagnosticCodes3;
        public string MedicalDiagnosticCodes4 => record.MedicalDiagnosticCodes4;
        public byte DiagnoticCodesType => record.DiagnoticCodesType;
        public int SecInsPartyId => record.SecInsPartyId;
        public int SecInsId => record.SecInsID;
        public int SecInsuredId => record.SecInsuredId;
        public short RelationToSubscriber => record.RelationToSubscriber;

        public IInsuranceCarrier Insurance => insurance ?? (insurance = new InsuranceCarrier(record.InsID, Connection));

        /// <summary>The claim's own note (a FullNotes row of the claim type whose id is the claim's).</summary>
        public string Note => note ?? (note = Convert.ToString(Connection.ExecuteSQLScalarQuery(
            "SELECT notetext FROM admin.fullnotes WHERE noteid = ? AND notetype = ?",
            new SPParamTuple("@noteid", record.ClaimId), new SPParamTuple("@notetype", NOTE_INSCLAIM))) ?? string.Empty);

        /// <summary>The subscriber's ID on this claim, else the one on the insured row of the carrier.</summary>
        public string SubscriberID => subscriberId ?? (subscriberId = !string.IsNullOrWhiteSpace(record.IdNum) ? record.IdNum.Trim()
            : Convert.ToString(Connection.ExecuteSQLScalarQuery(
                "SELECT i.idnum FROM admin.patient p JOIN admin.insured i ON i.insuredid = CASE WHEN ? IN (1, 3) THEN p.secinsuredid ELSE p.priminsuredid END WHERE p.patid = ?",
                new SPParamTuple("@instype", (int)record.InsType), new SPParamTuple("@patid", record.InsPartyId)))?.Trim() ?? string.Empty);

        /// <summary>
        /// A tax discount's adjustment line is not billed on its own: its amount goes to the procedure
        /// before it.
        /// </summary>
        public void CombineTaxProcedures()
        {
            var combined = new List<IClaimProcedureContainer>();
            foreach (ClaimProcedureContainer proc in ClaimProcedures)
            {
                if (combined.Count > 0 && AdjustFeeForTaxDiscounts(proc.ProcedureCodeId))
                {
                    ((ClaimProcedureContainer)combined[combined.Count - 1]).Amount += proc.Amount;
                }
                else
                {
                    combined.Add(proc);
                }
            }
            claimProcedures = combined;
        }

        public bool AdjustFeeForTaxDiscounts(int procCodeId)
        {
            return TaxDiscountDefinition.LoadAll().Any(d => d.ProcedureAdjustmentId == procCodeId);
        }

        private List<IClaimProcedureContainer> LoadProcedures()
        {
            if (record.ClaimId == 0)
            {
                return new List<IClaimProcedureContainer>();
            }
            return Connection.ExecuteSQLQuerySelect<ClaimProcedureContainer>(
                "SELECT v.procid, v.proccodeid, v.adacode, v.amt, v.provid, v.patid, v.procdate, f.toothrangestart, f.toothrangeend, "
                + "f.surfm, f.surfo, f.surfd, f.surfl, f.surff, f.startdate, f.completiondate, f.startcompdatereq "
                + "FROM admin.claimproceduresx_view v LEFT JOIN admin.fullproclog f ON f.procid = v.procid "
                + "WHERE v.theclaimsclaimid = ? ORDER BY v.procdate, v.proclogorder",
                new SPParamTuple("@claimid", record.ClaimId)).Cast<IClaimProcedureContainer>().ToList();
        }
    }

    /// <summary>One procedure line of a claim, with its surfaces and treatment dates.</summary>
    public class ClaimProcedureContainer : IClaimProcedureContainer, IClaimProcedure
    {
        [ColumnMapping("procid")] public int ProcedureId { get; set; }
        [ColumnMapping("proccodeid")] public int ProcedureCodeId { get; set; }
        [ColumnMapping("adacode")] public string AdaCode { get; set; } = string.Empty;
        [ColumnMapping("amt")] public decimal Amount { get; set; }
        [ColumnMapping("provid")] public string ProviderId { get; set; } = string.Empty;
        [ColumnMapping("patid")] public int PatientId { get; set; }
        [ColumnMapping("procdate")] public DateTime Date { get; set; }
        [ColumnMapping("toothrangestart")] public short ToothStart { get; set; }
        [ColumnMapping("toothrangeend")] public short ToothEnd { get; set; }
        [ColumnMapping("surfm")] public byte Mesial { get; set; }
        [ColumnMapping("surfo")] public bool Occlusal { get; set; }
        [ColumnMapping("surfd")] public bool Distal { get; set; }
        [ColumnMapping("surfl")] public bool Lingual { get; set; }
        [ColumnMapping("surff")] public bool Facial { get; set; }
        [ColumnMapping("startdate")] public DateTime WorkStartedDate { get; set; }
        [ColumnMapping("completiondate")] public DateTime WorkCompletedDate { get; set; }
        [ColumnMapping("startcompdatereq")] public byte WorkStartAndCompleteDatesRequired { get; set; }

        public IClaimProcedure ClaimProcedure => this;

        /// <summary>The treated surfaces as their letters (M, O, D, L, F), in that order.</summary>
        public string Surface => (Mesial != 0 ? "M" : "") + (Occlusal ? "O" : "") + (Distal ? "D" : "") + (Lingual ? "L" : "") + (Facial ? "F" : "");
        public ERallatoToothNumber RangeStart => (ERallatoToothNumber)ToothStart;
        public ERallatoToothNumber RangeEnd => (ERallatoToothNumber)(ToothEnd == 0 ? ToothStart : ToothEnd);

        /// <summary>Dental procedure codes are the CDT codes, D and four digits.</summary>
        public bool isDental()
        {
            return (AdaCode ?? string.Empty).Trim().StartsWith("D", StringComparison.OrdinalIgnoreCase);
        }

        public string ToothString => ToothStart == 0 ? string.Empty
            : RangeEnd == RangeStart ? ToothStart.ToString() : ToothStart + "-" + (short)RangeEnd;
    }

    /// <summary>
    /// The patient or the subscriber of a claim: admin.patient with its address and its insured rows.
    /// Relations come from the claim's relation-to-subscriber bits (two bits each, stored 0..3 for
    /// Self..Other: primary dental, secondary dental, primary medical, secondary medical).
    /// </summary>
    public class ClaimPatient : IClaimPatient, IClaimAddress
    {
        [ColumnMapping("patid")] public int PatientId { get; set; }
        [ColumnMapping("firstname")] public string FirstName { get; set; } = string.Empty;
        [ColumnMapping("lastname")] public string LastName { get; set; } = string.Empty;
        [ColumnMapping("mi")] public string MiddleName { get; set; } = string.Empty;
        [ColumnMapping("ssn")] public string ActualSSN { get; set; } = string.Empty;
        [ColumnMapping("birthdate")] public DateTime BirthDate { get; set; }
        [ColumnMapping("gender")] public short GenderValue { get; set; }
        [ColumnMapping("addrid")] public int AddressId { get; set; }
        [ColumnMapping("street1")] public string Street { get; set; } = string.Empty;
        [ColumnMapping("street2")] public string Street2 { get; set; } = string.Empty;
        [ColumnMapping("city")] public string City { get; set; } = string.Empty;
        [ColumnMapping("country")] public string Country { get; set; } = string.Empty;
        [ColumnMapping("zipcode")] public string Zip { get; set; } = string.Empty;
        [ColumnMapping("state")] public string State { get; set; } = string.Empty;
        [ColumnMapping("primid")] public string PrimaryDentalInsuranceIDNum { get; set; } = string.Empty;
        [ColumnMapping("secid")] public string SecondaryDentalInsuranceIDNum { get; set; } = string.Empty;
        [ColumnMapping("feesched")] public short FeeSchedule { get; set; }

        public short Relations { get; set; }
        public IClaimAddress ClaimAddress => this;
        public ESex Gender => (ESex)GenderValue;
        public ERelationToPatient PriInsRelationship => Relation(0);
        public ERelationToPatient SecInsRelationship => Relation(2);
        public ERelationToPatient PriMedInsRelationship => Relation(4);
        public ERelationToPatient SecMedInsRelationship => Relation(6);
        public string PrimaryMedicalInsuranceIDNum => PrimaryDentalInsuranceIDNum;
        public string SecondaryMedicalInsuranceIDNum => SecondaryDentalInsuranceIDNum;

        private ERelationToPatient Relation(int shift)
        {
            return (ERelationToPatient)(((Relations >> (shift + 1)) & 3) + 1);
        }

        internal static ClaimPatient Load(int patientId, short relations, IConnection connection)
        {
            var found = connection.ExecuteSQLQuerySelect<ClaimPatient>(
                "SELECT p.patid, p.firstname, p.lastname, p.mi, p.ssn, p.birthdate, p.gender, p.addrid, a.street1, a.street2, a.city, a.country, "
                + "a.zipcode, a.state, pi.idnum AS primid, si.idnum AS secid, pr.feesched "
                + "FROM admin.patient p LEFT JOIN admin.address a ON a.addrid = p.addrid "
                + "LEFT JOIN admin.insured pi ON pi.insuredid = p.priminsuredid LEFT JOIN admin.insured si ON si.insuredid = p.secinsuredid "
                + "LEFT JOIN admin.provider_view pr ON pr.provid = p.provid1 WHERE p.patid = ?",
                new SPParamTuple("@patid", patientId)).FirstOrDefault() ?? new ClaimPatient();
            found.Relations = relations;
            return found;
        }
    }

    /// <summary>The claim's insurance carrier (admin.inscarrier).</summary>
    public class InsuranceCarrier : IInsuranceCarrier
    {
        private readonly InsCarrierRecord carrier;

        public InsuranceCarrier(int carrierId, IConnection connection)
        {
            carrier = carrierId == 0 ? null : connection.GetEntity<InsCarrierRecord>(carrierId);
        }

        public bool IsValid => carrier != null && carrier.CarrierId != 0;
        public string CompanyName => carrier?.CompanyName ?? string.Empty;
        public short AltProcedureCodeId => carrier?.AltProcedureCodeId ?? 0;
        public string GroupNum => carrier?.GroupNum ?? string.Empty;
        public string PayerId => carrier?.PayerId ?? string.Empty;
        public string GroupName => carrier?.GroupName ?? string.Empty;
        public string CarrierIdNumber => carrier?.CarrierIdNumber ?? string.Empty;
        public string CompanyStreet => carrier?.Street ?? string.Empty;
        public string CompanyStreet2 => carrier?.Street2 ?? string.Empty;
        public string CompanyCity => carrier?.City ?? string.Empty;
        public string CompanyZip => carrier?.Zipcode ?? string.Empty;
        public string CompanyState => carrier?.State ?? string.Empty;
        public int CarrierId => carrier?.CarrierId ?? 0;
        public string SourceOfPayment => carrier?.SourceOfPayment ?? string.Empty;
        public int FeeSchedule => carrier?.FeeSchedule ?? 0;
        public int ClaimOptions => carrier?.ClaimOptions ?? 0;
    }
}
