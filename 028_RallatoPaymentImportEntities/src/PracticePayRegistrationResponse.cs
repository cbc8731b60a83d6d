/*
 * Shape of a registration reply: status and error text, a nested Data item with ids and a message,
 * and a list of Error entries. IDataServicesDao.Register returns it.
 */
using System.Collections.Generic;

namespace Rallato.PaymentImport.Entities
{
    public class PracticePayRegistrationResponse
    {
        public string status { get; set; }

        public string error { get; set; }

        public string path { get; set; }

        public string timestamp { get; set; }

        /// <summary>
        /// statusCode is held as text, not as a number, so callers compare strings.
        /// </summary>
        public string statusCode { get; set; }

        public Data data { get; set; }
        
        public List<Error> errors { get; set; }
    }

    /// <summary>
    /// Holds the per-registration details: a data-services id, its status and message, and a
    /// registration id.
    /// </summary>
    public class Data
    {
        public string dsId { get; set; }

        public string status { get; set; }

        public string message { get; set; }
        
        public string midRegistrationId { get; set; }
    }

    /// <summary>
    /// Describes one error as a code, title, description and source.
    /// </summary>
    public class Error {
        public string code { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public string source { get; set; }

    }
}
