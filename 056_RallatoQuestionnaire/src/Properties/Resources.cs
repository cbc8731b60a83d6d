namespace Rallato.Questionnaire.Properties
{
    /// <summary>The manager's message texts.</summary>
    internal static class Resources
    {
        internal static string Warning => "Warning";

        internal static string NonPatientStatus => "This person is a non-patient. Questionnaires can be filled in, but the person is not an active patient of the practice.";

        internal static string InactivePatientStatus => "This patient is inactive. Questionnaires can be filled in, but the patient is not an active patient of the practice.";
    }
}
