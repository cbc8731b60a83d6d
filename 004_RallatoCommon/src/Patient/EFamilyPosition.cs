namespace Rallato.Common.Patient
{
    /// <summary>
    /// A patient's position in the family (admin.patient.fampos: 1 single head, 2 married, 3 child, 4 other).
    /// Junior (a dependent adult) is not written by the family file.
    /// </summary>
    public enum EFamilyPosition : short
    {
        Senior = 1,
        Spouse = 2,
        Child = 3,
        Other = 4,
        Junior = 5,
        // No position: a patient not loaded, or a row with fampos 0.
        Unknown = 0,
    }
}
