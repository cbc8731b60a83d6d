/*
 * Knowledge base entry holding an optional creation time and a long Milliseconds value. Created is
 * null until set, and neither property checks or converts its value.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
    public class ResponseEntry:IKnowledgeBaseEntry
    {
        #region Private Members
        private DateTime? created;
        private long milliseconds;

        #endregion


        #region IKnowledgeBaseEntry Members

        public DateTime? Created
        {
            get { return created; }
            set { created = value; }
        }
        #endregion

        #region Public Properties
        public long Milliseconds
        {
            get { return milliseconds; }
            set { milliseconds = value; }
        }
        #endregion
    }
}
