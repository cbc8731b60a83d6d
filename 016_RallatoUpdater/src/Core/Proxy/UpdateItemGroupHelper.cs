/*
 * Holds the three shared UpdateItemGroup instances: Available, Suspended and Installed. Each is
 * created on first access and then reused, so every UpdateItem that resolves the same state gets
 * the same group object.
 */
namespace Rallato.Updater.Core.Proxy
{
    public class UpdateItemGroupHelper
    {
        private static UpdateItemGroupHelper _inst;

        private UpdateItemGroup _available;

        private UpdateItemGroup _installed;

        private UpdateItemGroup _suspended;

        private UpdateItemGroupHelper()
        {
        }

        /// <summary>
        /// The sort orders place Available (1) before Suspended (2) before Installed (3). Only
        /// Available starts expanded, and Installed is the one group created with actions disabled.
        /// </summary>
        public UpdateItemGroup Available => _available ?? (_available = new UpdateItemGroup("Available", 1, true, true, string.Empty, EUpdateGroup.Available));

        public static UpdateItemGroupHelper Inst => _inst ?? (_inst = new UpdateItemGroupHelper());

        public UpdateItemGroup Installed => _installed ?? (_installed = new UpdateItemGroup("Installed", 3, false, false, string.Empty, EUpdateGroup.Installed));

        public UpdateItemGroup Suspended => _suspended ?? (_suspended = new UpdateItemGroup("Suspended", 2, false, true, string.Empty, EUpdateGroup.Suspended));
    }
}
