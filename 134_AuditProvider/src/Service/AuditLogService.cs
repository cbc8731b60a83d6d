/*
 * Writes an audit entry to the database. It takes the server time from the connection, renders the
 * entry's Root to text, encrypts that text and the logged-in user id, and inserts one
 * AuditLogRecord through a DAO on the same connection. It is exported for MEF under the contract
 * name "AuditLogService". Encryption, user lookup and insertion are protected virtual methods, so
 * a subclass can replace each one separately.
 */
using System;
using System.ComponentModel.Composition;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common;
using Rallato.Shared.Legacy;

namespace AuditProvider.Service
{
    [Export("AuditLogService", typeof(IAuditLogService))]
    public class AuditLogService : IAuditLogService
    {
        #region Constructor and Protected Properties

        protected virtual IConnection Connection { get; private set; }

        /// <summary>
        /// The parameterless constructor takes a fresh connection from Manager.
        /// </summary>
        public AuditLogService() : this(Manager.GetNewConnection())
        {
        }

        public AuditLogService(IConnection connection)
        {
            Connection = connection;
        }

        #endregion Constructor and Protected Properties

        #region Public Methods

        public virtual bool WriteAuditLogEntry(IAuditLogEntry auditLogEntry)
        {
            // Both the date column and the time column are derived from this one server-clock
            // reading.
            DateTime serverTime = Connection.GetServerTime();
            // Rendering happens once here. For a sorted element, the children are sorted during
            // this call.
            string encodedRawAuditData = auditLogEntry.Root.ToString();
            
            AuditLogRecord auditRecord = new AuditLogRecord
                {
                    AuditDate = serverTime,
                    AuditTime = (int)serverTime.TimeOfDay.TotalSeconds,
                    AuditType = (int) auditLogEntry.Type,
                    UserId = GetEncryptedLoggedInUserId(),
                    Data = !string.IsNullOrEmpty(encodedRawAuditData) ? EncryptAuditData(encodedRawAuditData) : new sbyte[1],
                };

            // The result is whatever the DAO insert reports.
            return InsertAuditLogRecord(auditRecord);
        }

        #endregion Public Methods

        #region Member Retrieval (Virtual for ease of testing)

        protected virtual sbyte[] EncryptUserId(string userId)
        {
            return Audit.UserEncrypt(userId);
        }

        protected virtual sbyte[] EncryptAuditData(string data)
        {
            return Audit.AuditEncrypt(data);
        }

        protected virtual sbyte[] GetEncryptedLoggedInUserId()
        {
            return EncryptUserId(Password.GetLoggedUserId());
        }
        
        protected virtual bool InsertAuditLogRecord(AuditLogRecord auditRecord)
        {
            // Creates a new DAO for each insert, sharing the service's connection.
            BasicRallatoDao dao = new BasicRallatoDao(Connection);
            return dao.Insert(auditRecord);
        }

        #endregion Member Retreival (Virtual for ease of testing)
    }
}
