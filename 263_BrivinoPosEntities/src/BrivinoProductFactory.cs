namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using Brivino.Core;



    #endregion namespace using statements



    /// <summary>
    /// Legacy product factory.
    /// </summary>
    /// <exclude/>
    public static class BrivinoProductFactory
    {
        /// <summary>
        /// Factory instance.
        /// </summary>
        private static IProductFactory instance = null;



        /// <summary>
        /// Gets or sets the factory instance.
        /// </summary>
        /// <exclude/>
        public static IProductFactory Instance
        {
            // The getter is private, so outside code reaches the factory only through the static
            // properties below.
            private get
            {
                return instance;
            }

            set
            {
                // Only the first assignment is kept; later sets, including null, are ignored
                // silently.
                if (instance == null)
                {
                    instance = value;
                }
            }
        }



        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <exclude/>
        public static string ApplicationName
        {
            // Throws NullReferenceException if no factory has been assigned yet; the same applies
            // to SupportName and SupportPhoneNumber.
            get { return Instance.ApplicationName; }
        }



        /// <summary>
        /// Gets the support name.
        /// </summary>
        /// <exclude/>
        public static string SupportName
        {
            get { return Instance.SupportName; }
        }



        /// <summary>
        /// Gets the support phone number.
        /// </summary>
        /// <exclude/>
        public static string SupportPhoneNumber
        {
            get { return Instance.SupportPhoneNumber; }
        }

        public static string TerminalId
        {
            // A constant terminal identifier, not read from any settings.
            get { return "DorroRixTerminal"; }
        }
    }
}
