/*
 * Maps an insured record extended with the subscriber's employer id, first and last name and
 * middle initial, all read from the patient table by joining its patid to inspartyid. A named
 * filter selects rows by p.InsPlanId, and the second constructor loads one record by id through
 * the given connection.
 */
using Rallato.Persist;

using Rallato.PORep.Misc.Guestimate;

using System;

namespace InsuranceCoverage.Dao
{
  [DefineFilter(SELECT_BY_CARRIER_ID_WITH_PATIENTJOIN, "p.InsPlanId = ?", "@InsPlanId")]
  public class InsuredSubscriberDetail : InsuredRecord
  {
    public const String SELECT_BY_CARRIER_ID_WITH_PATIENTJOIN = "SelectByCarrierIdWithPatient";

    [ForeignKey("patient", "patid")]
    [ColumnMapping("inspartyid")]
    public Int32 InsuredPartyId { get; set; }

    [ForeignColumn("patient", "empid", "patid")]
    public Int32 SubscriberEmployer { get; set; }

    [ForeignColumn("patient", "firstname", "patid")]
    public String SubscriberFirstName { get; set; }

    [ForeignColumn("patient", "lastname", "patid")]
    public String SubscriberLastName { get; set; }

    [ForeignColumn("patient", "mi", "patid")]
    public String SubscriberMI { get; set; }

    public InsuredSubscriberDetail() { }

    public InsuredSubscriberDetail(Rallato.Persist.Common.IConnection con, Int32 insuredId)
    {
      Load<InsuredSubscriberDetail>(insuredId, con);
    }
  }
}
