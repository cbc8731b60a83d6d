namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Types of logins available in the database. 
    /// Note: this is a central source for user types - USE THIS ENUMBERATION!
    /// </summary>
    public enum EServicesUserType : short
    {
        /// <summary>
        /// used to identify that the database is not properly opened. Shold not be stored.
        /// </summary>
        Undefined = 0,
        
        /// <summary>
        /// Member names stay as written; the underlying short values are what get stored.
        /// </summary>
        eTransLogon = 1,

        /// <summary>
        /// Undefined must never be written, so a stored 0 means the login type was never set.
        /// </summary>
        QuickBill = 2,

        /// <summary>
        /// The data-services web API's account (108's token requests).
        /// </summary>
        DataServices = 3,

        /// <summary>
        /// The data-services notification socket's account (010's socket service).
        /// </summary>
        DataSocket = 4
    }
}
