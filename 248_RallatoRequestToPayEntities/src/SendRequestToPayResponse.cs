/*
 * Models the reply to a send-payment request as plain classes with lowercase property names and no
 * serialization attributes. The top level holds a Meta, an integer status code, a Data block, and
 * lists of Error for errors and warnings. Data in turn nests a TextRequest.
 */
using System.Collections.Generic;

namespace Rallato.RequestToPay.Entities
{
    public class SendPaymentRequestResponse
    {
        public Meta meta {
            get;
            set;
        }
        /// <summary>
        /// This is an int at the top level, while Data and TextRequest each carry statusCode as a
        /// string.
        /// </summary>
        public int statusCode {
            get;
            set;
        }
        public Data data {
            get;
            set;
        }
        /// <summary>
        /// Errors and warnings share the Error shape, and either list stays null until set, since
        /// nothing initializes them.
        /// </summary>
        public List<Error> errors {
            get;
            set;
        }
        public List<Error> warnings {
            get;
            set;
        }
    }

    public class Data {
        private string assignedMessageServiceID {
            get;
            set;
        }
        private string assignedSenderNumber {
            get;
            set;
        }
        private int platformId {
            get;
            set;
        }
        private string statusCode {
            get;
            set;
        }
        private string statusDescription {
            get;
            set;
        }
        private TextRequest textRequest {
            get;
            set;
        }
    }

   public class TextRequest
    {
        private string clientMessageId {
            get;
            set;
        }
        private int id {
            get;
            set;
        }
        private string locale {
            get;
            set;
        }
        private string mediaGuids {
            get;
            set;
        }
        private string mediaUrls {
            get;
            set;
        }
        private string messageTo {
            get;
            set;
        }
        private string metaData {
            get;
            set;
        }
        private string scope {
            get;
            set;
        }
        private string senderId {
            get;
            set;
        }
        private string statusCode {
            get;
            set;
        }
        private string statusDescription {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries the correlation and transaction identifiers as strings.
    /// </summary>
    public class Meta {
        public string correlationId {
            get;
            set;
        }

        public string transactionId {
            get;
            set;
        }
    }

    /// <summary>
    /// One entry of the errors or warnings list, with every part held as a string.
    /// </summary>
    public class Error {
        public string code {
            get;
            set;
        }
        public string title {
            get;
            set;
        }
        public string description {
            get;
            set;
        }
        public string source {
            get;
            set;
        }
    }
}
