/*
 * Loads one patient's primary and secondary insurance details as a single flattened record through
 * a named query. The query starts from the patient and LEFT JOINs each insured row, the
 * subscribing party's patient row and that patient's plan details. A patient with no insurance
 * therefore still yields a row, with null insurance columns. The constructors that take a patient
 * id run the query through the patid filter and copy the first row into the new instance, throwing
 * when nothing can be loaded.
 */
using Rallato.Common.Data;
using Rallato.Persist;
using Rallato.Persist.Common;
using System;
using System.Linq;

namespace Rallato.PORep.Production
{
    [NamedQueryStatement("PatientInsuranceDetail", 
        @"SELECT 
patient.automodifiedtimestamp,
patient.patid,
patient.status, 
patient.LastName,
patient.Firstname, 
patient.MI, 
patient.GuarId, 
patient.PrimInsuredId, 
primInsured.InsplanId PriCarrierId,
primPlanDetail.benefitBeginDate PriBenefitBegin, 
primPlanDetail.automodifiedtimestamp PriBenefitTimestamp,
primSub.empid primEmployerId, 
primInsured.sigonfile PriSigOnFile,
patient.SecInsuredId,  
secInsured.InsplanId as SecCarrierId, 
secPlanDetail.benefitBeginDate SecBenefitBegin, 
secPlanDetail.automodifiedtimestamp SecBenefitTimestamp,
secSub.empid SecEmployerId,
secInsured.sigonfile SecSigOnFile,
secInsured.idnum SecIdNumber,
secInsured.inspartyid SecInsPartyId
FROM admin.patient 
LEFT JOIN admin.Insured primInsured ON patient.PrimInsuredId = priminsured.insuredId  
LEFT JOIN admin.Patient primSub ON primSub.patid = priminsured.inspartyid
LEFT JOIN admin.Ins_PatientPlanDetails primPlanDetail ON primInsured.insuredId = primPlanDetail.insuredId AND patient.patId = primPlanDetail.PatientId 
LEFT JOIN admin.Insured secInsured ON patient.SecInsuredId = secInsured.insuredId
LEFT JOIN admin.Patient secSub ON secSub.patid = secInsured.inspartyid
LEFT JOIN admin.Ins_PatientPlanDetails secPlanDetail ON secInsured.insuredid = secPlanDetail.insuredId AND patient.patId = secPlanDetail.PatientId

")]
    [DefineFilter(SelectByPatientFilter, "patient.patid = ?", "@PatId")]
    public class PatientInsuranceDetail : Persistent
    {
        #region Constants

        /// <summary>
        /// Name of the patid filter; being public, it can also be passed to
        /// EntityCollection.LoadByFilter outside this class.
        /// </summary>
        public const string SelectByPatientFilter = "SelectByPatientId";

        #endregion

        #region Construction / start-up
        public PatientInsuranceDetail() { }

        /// <summary>
        /// Passes a null connection on to the overload below.
        /// </summary>
        public PatientInsuranceDetail(int patid) : this(null, patid)
        {
        }
        public PatientInsuranceDetail(IConnection conn, int patid)
        {
            // Predefined failure condition.
            bool complete = false;

            // Several plan-detail rows for one insured and patient make the joins return more than
            // one row; only the first is used.
            var patientDetails = EntityCollection<PatientInsuranceDetail>.LoadByFilter(conn, SelectByPatientFilter, patid);

            // The null-conditional check also covers a null collection, leaving complete false.
            if (patientDetails?.Count > 0 )
            {
                // complete stays false when CloneFrom reports failure, and the exception below is
                // then thrown.
                complete = CloneFrom(patientDetails.FirstOrDefault());
            }


            // Error handling.
            if (!complete)
            {
                throw new DatabaseException("Failed to load Patient Insurance Detail information");
            }
        }

        #endregion
        #region Public properties
        /// <summary>
        /// This is the PatientId
        /// </summary>  
        [ColumnMapping("patId"), KeyColumn]
        public int PatientId { get; set; }
        /// <summary>
        /// Property mappings match the query's column aliases apart from letter case, for example
        /// Primemployerid for the alias primEmployerId.
        /// </summary>
        [ColumnMapping("Status")]
        public Byte Status { get; set; }
        [ColumnMapping("Lastname", EAdhocRangeColumn.LastName)]
        public string Lastname { get; set; }
        [ColumnMapping("Firstname", EAdhocRangeColumn.FirstName)]
        public string Firstname { get; set; }
        [ColumnMapping("Mi",EAdhocRangeColumn.MiddleInitial)]
        public string Mi { get; set; }
        [ColumnMapping("Guarid")]
        public int GuarantorId { get;  set; }
        [ColumnMapping("Priminsuredid")]
        public int PriInsuredId { get; set; }
        [ColumnMapping("Pricarrierid")]
        public int PriCarrierId { get; set; }
        [ColumnMapping("Pribenefitbegin")]
        public DateTime PriBenefitBegin { get; set; }
        [ColumnMapping("Pribenefittimestamp")]
        public DateTime PriBenefitTimestamp { get; set; }
        /// <summary>
        /// Employer id taken from the primary subscriber's own patient row, found through the
        /// insured's inspartyid.
        /// </summary>
        [ColumnMapping("Primemployerid")]
        public int PriEmployerId { get; set; }
        [ColumnMapping("Prisigonfile")]
        public byte PriSigOnFile { get; set; }
        [ColumnMapping("Secinsuredid")]
        public int SecInsuredId { get; set; }
        [ColumnMapping("Seccarrierid")]
        public int SecCarrierId { get; set; }
        [ColumnMapping("Secbenefitbegin")]
        public DateTime SecBenefitBegin { get; set; }
        [ColumnMapping("Secbenefittimestamp")]
        public DateTime SecBenefitTimestamp { get; set; }
        [ColumnMapping("Secemployerid")]
        public int SecEmployerId { get; set; }
        [ColumnMapping("Secsigonfile")]
        public byte SecSigOnFile { get; set; }
        /// <summary>
        /// SecIdNumber and SecInsPartyId come only from the secondary insured row; the query
        /// selects no primary counterparts.
        /// </summary>
        [ColumnMapping("Secidnumber")]
        public string SecIdNumber { get; set; }
        [ColumnMapping("Secinspartyid")]
        public int SecInsPartyId { get; set; }
        #endregion
    }
}
