namespace Rallato.Insurance
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Rallato.Common.Insurance;
  using Rallato.Common.PORep;
  using Rallato.PORep.Misc.Guestimate;
  using Rallato.Persist;

  /// <summary>
  /// Tracks the relationship between patients and their insurance plans.
  /// </summary>
  public class PatInsuredLink
  {
    /// <summary>
    /// Rows come out for every member of the patient's family, through the RIGHT JOIN on famid.
    /// Members with no coverage still get a row, with the ip columns left null.
    /// </summary>
    public const string QueryByPatient = @"SELECT patient.guarid, o.patid, ip.subscriptionid as insuredid, ip.inspartyId, ip.planid, ip.position, ip.instype
			FROM admin.Patient
			RIGHT JOIN admin.patient o
			ON o.famid = patient.famid
			LEFT JOIN 
			(SELECT
			  patient.patid as patientid
			  , patient.guarid as guarId
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyId
			  , insured.insplanid as planid
			  , 1 as Position
			  , 0 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.priminsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.priminsuredid != 0
			UNION ALL
			SELECT 
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 2 as Position
			  , 0 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.secinsuredid = insured.insuredid
			WHERE patient.guarid = ? and  patient.secinsuredid != 0
			UNION ALL
			 SELECT
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 1 as Position
			  , 1 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.primmedinsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.primmedinsuredid != 0
			UNION ALL
			 SELECT
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 2 as Position
			  , 1 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.secmedinsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.secmedinsuredid != 0) ip
			ON ip.patientid = o.patid
			WHERE patient.patid = ?
			";

    /// <summary>
    /// This query has no parameters and no WHERE, so it returns every patient. Patients with no
    /// match in v_insuredpatients still appear, with null insurance columns.
    /// </summary>
    public const string AllPatientQuery = @"SELECT patient.guarid, patient.patid, ip.insuredid, ip.inspartyid, planid, position, instype
FROM admin.patient
LEFT JOIN admin.v_insuredpatients ip
ON ip.patientid = patient.patid";

    /// <summary>
    /// Default constructor for serialization.
    /// </summary>
    public PatInsuredLink()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PatInsuredLink"/> class.
    /// </summary>
    /// <param name="pat">Patient to link.</param>
    /// <param name="pos">Position of subscription.</param>
    /// <param name="carrierType">Type of carrier.</param>
    /// <param name="insuredRecords">List of insureds.</param>
    public PatInsuredLink(PatRecord pat, EInsurancePosition pos, EInsCarrierFlag carrierType, List<InsuredRecord> insuredRecords)
    {
      // pat and insuredRecords are dereferenced here and in the lookup below, so passing null
      // throws.
      this.GuarantorId = pat.GuarId;
      this.PatientId = pat.PatId;
      this.Position = pos;
      this.InsuredId = pat.GetInsuredIdAtPos(pos, carrierType);

      // The first record whose InsuredId matches wins. If none matches, including when the slot's
      // id is 0 and no record has that id, the party and carrier ids both fall back to 0.
      var ins = insuredRecords.FirstOrDefault(i => i.InsuredId == this.InsuredId);

      this.InspartyId = ins?.InsPartyId ?? 0;
      this.InsType = carrierType;
      // CarrierId is filled from the record's CarrierId here, but reading from the database maps
      // it from the Planid column.
      this.CarrierId = ins?.CarrierId ?? 0;
    }

    /// <summary>Gets or sets guarantor id.</summary>
    [ColumnMapping("Guarid")]
    public int GuarantorId { get; set; }

    /// <summary>
    /// Gets or sets patient id.
    /// </summary>
    [ColumnMapping("Patid")]
    public int PatientId { get; set; }

    /// <summary>
    /// Gets or sets subscriber id for insurance.
    /// </summary>
    [ColumnMapping("Insuredid")]
    public int InsuredId { get; set; }

    /// <summary>
    /// Gets or sets inspartyid.
    /// </summary>
    [ColumnMapping("Inspartyid")]
    public int InspartyId { get; set; }

    /// <summary>
    /// Gets or sets carrier id for insurance plan.
    /// </summary>
    [ColumnMapping("Planid")]
    public int CarrierId { get; set; }

    /// <summary>
    /// Gets or sets position of insurance.
    /// </summary>
    [ColumnMapping("Position")]
    public EInsurancePosition Position { get; set; }

    /// <summary>
    /// Gets or sets type of insurance.
    /// </summary>
    [ColumnMapping("Instype")]
    public EInsCarrierFlag InsType { get; set; }
  }
}
