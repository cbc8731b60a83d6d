namespace Automator.Pelnero
{
    /// <summary>
    /// A practice provider offered when codes are posted.
    /// </summary>
    public class Provider
    {
        public string ProviderId;
        public string LastName;
        public string FirstName;
        public string MiddleInitial;
    }
}
