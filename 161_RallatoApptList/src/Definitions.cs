namespace Rallato.ApptList
{
    /// <summary>
    /// The Appointment List's shared constants (the form takes them in with <c>using static</c>).
    /// </summary>
    public static class Definitions
    {
    }
}
