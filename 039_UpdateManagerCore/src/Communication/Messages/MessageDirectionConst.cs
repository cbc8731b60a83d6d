/*
 * Holds four direction names as strings equal to their field names.
 */
namespace UpdateManager.Core.Communication.Messages
{
    public static class MessageDirectionConst
    {
        public const string Notifier = "Notifier";
        public const string UpdateManager = "UpdateManager";
        public const string OnClose = "OnClose";
        public const string OnReboot = "OnReboot";
    }
}
