namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store Network card properties
    /// </summary>
    public class NetworkInfo
    {
        /// <summary>
        /// Network card Model Name
        /// </summary>
        private string nicName;
        public string Name
        {
            get
            {
                return nicName;
            }
            set
            {
                //NULL,TEXT
                nicName = value?.Length > 50 ? value.Substring(0, 50) : value;
            }
        }

        /// <summary>
        /// Network card Speed in bps
        /// </summary>
        public long Speed { get; set; }
    }
}
