namespace QuickLabelsDll
{
    /// <summary>
    /// What a Quick Labels run prints labels for: a patient, an appointment or a referral.
    /// </summary>
    public enum ELabelType
    {
        Patient,
        Appointment,
        Referral
    }
}
