/*
 * Holds one record's worth of values as a flat bag of auto-properties with no constructor, methods
 * or validation, so fields can be set in any order and read back unchanged. Instances are gathered
 * in Dlm.PatDataList, a static list the rest of the program shares. Unassigned strings read as
 * null, unassigned Decimal and int fields as zero, and unassigned DateTime fields as
 * DateTime.MinValue. A consumer therefore cannot tell a value that was never set from a real zero
 * or minimum date without a convention of its own.
 */
using System;

namespace ListManager
{
    /// <summary>
    /// Being a class, each entry in Dlm.PatDataList is a reference, so setting a property through
    /// one reference changes what every other holder of that entry sees.
    /// </summary>
    public class PatientData
    {
        /// <summary>
        /// The identifiers are plain strings with no format check, so any comparison on them
        /// depends on the casing and whitespace the filler supplied.
        /// </summary>
        public String PatID { get; set; }
        public String ReferralID { get; set; }
        public String ProvID { get; set; }
        /// <summary>
        /// DateTime is a value type, so a record with no date here reads DateTime.MinValue rather
        /// than null; the same holds for every DateTime property below.
        /// </summary>
        public DateTime PatReferral { get; set; }

        public String LName { get; set; }
        public String FName { get; set; }  
        public String MI { get; set; }
        public String PrefName { get; set; }   
        public String Chart { get; set; }
        public String Gender { get; set; }
        public String Status { get; set; }
        public String FamPos { get; set; }
        public DateTime BirthDate { get; set; }
        public DateTime FirstVisit { get; set; }      
        public String WPhone { get; set; }
        public String WExt { get; set; }
        public String SS { get; set; }
        public String HealthHistory { get; set; }   
        public String Salutation { get; set; }  
        public String Title { get; set; }  
        public String OtherID { get; set; }
        public String Street { get; set; }   
        public String Street2 { get; set; }  
        public String City { get; set; }
        public String State { get; set; }
        public String Zip { get; set; }   
        public String HPhone { get; set; }
        public String Guar_LName { get; set; }   
        public String Guar_FName { get; set; }
        /// <summary>
        /// The four Aging amounts and Balance are independent properties; nothing in the class
        /// relates them, so any total is computed by whoever reads them.
        /// </summary>
        public Decimal Aging_0 { get; set; }
        public Decimal Aging_30 { get; set; }
        public Decimal Aging_60 { get; set; }
        public Decimal Aging_90 { get; set; }
        /// <summary>
        /// Billing_Type is an int that defaults to 0, so 0 also stands for a record where it was
        /// never set.
        /// </summary>
        public int Billing_Type { get; set; }
        public Decimal Balance { get; set; }
        public DateTime LastPayDate { get; set; }
        public Decimal LastPayAmt { get; set; }
        /// <summary>
        /// The PP_ amounts are stored separately; PP_Balance is not derived from PP_Total or
        /// PP_Payment here.
        /// </summary>
        public Decimal PP_Total { get; set; }
        public Decimal PP_Balance { get; set; }
        public Decimal PP_Payment { get; set; }
        public DateTime PP_Payment_Date { get; set; }
        public String Prov_Name { get; set; }
        public String Prov_Title { get; set; }
        public String Emp_Name { get; set; }
        public String Emp_Add1 { get; set; }
        public String Emp_Street2 { get; set; }
        public String Emp_Add2 { get; set; }
        public String Emp_Phone { get; set; }
        /// <summary>
        /// PIns and SIns each keep a name and a decimal, and reappear below with group, address,
        /// phone and contact fields; the Med_ groups later repeat that same shape.
        /// </summary>
        public String PIns_Name { get; set; }     
        public Decimal PIns_RemBenf { get; set; }  
        public String SIns_Name { get; set; }
        public Decimal SIns_RemBenf { get; set; }  
        public String RefTo_Name { get; set; } 
        public String RefTo_Add1 { get; set; }
        public String RefTo_Street2 { get; set; }
        public String RefTo_Add2 { get; set; }
        public String RefTo_Phone { get; set; }
        /// <summary>
        /// RefTo_Date has no RefBy counterpart; the RefBy group otherwise mirrors the RefTo name,
        /// address, phone, salutation, title and e-mail fields.
        /// </summary>
        public DateTime RefTo_Date { get; set; }
        public String RefTo_FName { get; set; }
        public String RefTo_MI { get; set; }
        public String RefTo_Salutation { get; set; }

        public String RefBy_Name { get; set; }
        public String RefBy_Add1 { get; set; }
        public String RefBy_Street2 { get; set; }
        public String RefBy_Add2 { get; set; }   
        public String RefBy_Phone { get; set; }
        public String RefBy_FName { get; set; }
        public String RefBy_MI { get; set; }
        public String RefBy_Salutation { get; set; }
        public DateTime LastVisit { get; set; }          
        public DateTime LastRef { get; set; }
        public String RefBy_Title { get; set; }
        public String RefTo_Title { get; set; }
        public String RefBy_EMail { get; set; }
        public String RefTo_EMail { get; set; }
        /// <summary>
        /// Appt_Date and Appt_Time are both full DateTime values, as are CC_ApptDate and
        /// CC_ApptTime; nothing here merges each pair, so a combined moment has to be built by the
        /// reader.
        /// </summary>
        public DateTime Appt_Date { get; set; }
        public DateTime Appt_Time { get; set; }
        public String Appt_Reason { get; set; }
        public String Appt_Name { get; set; }
        public String Appt_Provider { get; set; }
        public String Appt_Phone { get; set; }
        public String Appt_Add1 { get; set; }
        public String Appt_Street2 { get; set; }
        public String Appt_Add2 { get; set; }
        public DateTime CC_DueDate { get; set; }
        public String CC_TypeName { get; set; }
        public String CC_TypeDesc { get; set; }
        public DateTime CC_PriorWorkDate { get; set; }
        public String CC_StatusType { get; set; }
        public String CC_StatusDesc { get; set; }
        public DateTime CC_ApptDate { get; set; }
        public DateTime CC_ApptTime { get; set; }
        public String CC_ApptReason { get; set; }
        public String CC_ApptProv { get; set; }
        public String EMailAddress { get; set; }
        public String DriversLicense { get; set; }
        public String Fax { get; set; }
        public String Pager { get; set; }
        public String OtherPhone { get; set; }
        public String Fee_Sched { get; set; }
        public DateTime LastMissedApptDate { get; set; }
        public String CC_Note { get; set; }
        public String PIns_GroupName { get; set; }
        public String PIns_Address { get; set; }
        public String PIns_Address2 { get; set; }
        /// <summary>
        /// City, state and ZIP for each insurer and for the practice arrive as one CitySTZip
        /// string, unlike the patient's separate City, State and Zip fields.
        /// </summary>
        public String PIns_CitySTZip { get; set; }
        public String PIns_Phone { get; set; }
        public String PIns_PhoneExt { get; set; }
        public String PIns_Contact { get; set; }
        public String SIns_GroupName { get; set; }
        public String SIns_Address { get; set; }
        public String SIns_Address2 { get; set; }
        public String SIns_CitySTZip { get; set; }
        public String SIns_Phone { get; set; }
        public String SIns_PhoneExt { get; set; }
        public String SIns_Contact { get; set; }
        public DateTime PMTP_Date { get; set; }
        public Decimal PMTP_FinCharge { get; set; }
        public Decimal PMTP_LateCharge { get; set; }
        public String PMTP_Interval { get; set; }
        public Decimal PMTP_Balance { get; set; }
        public Decimal PMTP_PaymentAmount { get; set; }
        public Decimal PMTP_BalanceRemaining { get; set; }
        public DateTime PMTP_NextPmtDue { get; set; }
        public Decimal PMTP_AmountPastDue { get; set; }
        /// <summary>
        /// PMTP_RemPayments and PMTP_MissedPayments are int counts defaulting to 0; the other PMTP_
        /// amounts are Decimal.
        /// </summary>
        public int PMTP_RemPayments { get; set; }
        public Decimal PMTP_AmountDue { get; set; }
        public int PMTP_MissedPayments { get; set; }
        public DateTime LastStmtDate { get; set; }
        public String Practice_Name { get; set; }
        public String Practice_Address { get; set; }
        public String Practice_Address2 { get; set; }
        public String Practice_CitySTZip { get; set; }
        public String Practice_Phone { get; set; }
        public String Practice_PhoneExt { get; set; }
        /// <summary>
        /// Prov2_ repeats the Prov_Name and Prov_Title pair as a second slot.
        /// </summary>
        public String Prov2_Name { get; set; }
        public String Prov2_Title { get; set; }

        public String Med_PIns_Name { get; set; }
        public String Med_PIns_GroupName { get; set; }
        public String Med_PIns_Address { get; set; }
        public String Med_PIns_Address2 { get; set; }
        public String Med_PIns_CitySTZip { get; set; }
        public String Med_PIns_Phone { get; set; }
        public String Med_PIns_PhoneExt { get; set; }
        public String Med_PIns_Contact { get; set; }

        public String Med_SIns_Name { get; set; }
        public String Med_SIns_GroupName { get; set; }
        public String Med_SIns_Address { get; set; }
        public String Med_SIns_Address2 { get; set; }
        public String Med_SIns_CitySTZip { get; set; }
        public String Med_SIns_Phone { get; set; }
        public String Med_SIns_PhoneExt { get; set; }
        public String Med_SIns_Contact { get; set; }
    }
}
