namespace Rallato.Common.Questionaire
{
    /// <summary>
    /// These are flags to indicate name types on question item for PatientInfo questions. Since the PatientInfo
    /// question is a union, this indicates the type of item and therefore determines what is stored in the
    /// prompt question item value field.
    /// </summary>
    public enum EQNewPatientInfoTypes : short
    {      
        /// <summary>
        /// Starts at 32000, so first is 32001 and mi is 32002, well clear of normal item values.
        /// </summary>
        last = 32000, // unique for QNew/QRespond split
        first = last + 1,
        mi,
        // The answers of the patient, responsible party and referral questions (074), stored as the response type of
        // their rows after the name fields.
        PrefName,
        Title,
        Status,
        Gender,
        BDay,
        SSN,
        License,
        Street1,
        Street2,
        City,
        State_prov,
        Zip,
        Ph_H,
        Ph_W,
        Ext,
        Ph_C,
        Ph_F,
        Ph_O,
        Bestcalltime,
        Email,
        HeadOfHouse,
        ReferralName,
    }
}
