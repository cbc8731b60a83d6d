using ValtaNix.Common.Interfaces;
using ValtaNix.Common.Exceptions;
using ValtaNix.Common.Classes;
using Rallato.Persist;


namespace ValtaNix.Common {
    /// <summary>
    /// Class that controls access to the RallatoDataProvider.  
    /// To recieve an abstract IRallatoDataProvider interface object, call
    /// the Create() method.
    /// </summary>
    public class DataManager {

        private DataManager() { }

        //this function produces the data provider object, which the developer will recieve as an IRallatoDataProvider interface
        /// <summary>
        /// Creates and returns an IRallatoDataProvider interface to a new data provider object (not through an existing connection).
        /// </summary>
        public static IRallatoDataProvider Create(string user, string password) {
            // Each call builds a new provider, and with it a new Manager and connection. Providers
            // are never shared between calls.
            return new RallatoDataProvider(user, password);
        }
    }
}
