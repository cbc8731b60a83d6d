namespace Rallato.PORep.HealthHistory
{
    /// <summary>
    /// Kinds of health history items (HHType column).
    /// </summary>
    public enum HHTYPE : byte
    {
        Condition = 1,
        Allergy = 2,
        Medication = 3,
        // Prescriptions, listed beside the items (100's health history notes); no item row holds it.
        PRESCRIPTIONS = 4,
        // Dental history items, which the questionnaire's medical alert tab (056) leaves out.
        Dental = 5
    }
}
