namespace Rallato.Persist.Common.Helpers
{
    /// <summary>
    /// Which procedure code column an insurance carrier wants on its claims (the carrier's
    /// preference value); 0 is the ADA code itself.
    /// </summary>
    public static class InsuranceProcCodeDescriptionPreference
    {
        public const short AdaCode = 0;
        public const short AbbreviatedDescription = 1;
        public const short Alt1 = 2;
        public const short Alt2 = 3;
        public const short Alt3 = 4;
    }
}
