namespace CareCredit
{
    using System.Net.NetworkInformation;

    /// <summary>
    /// Whether this machine has a network connection that is up, checked before the portal opens and
    /// before the pullback when it closes.
    /// </summary>
    public static class InternetConnectionChecker
    {
        public static bool IsConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
