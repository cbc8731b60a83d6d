/*
 * Reactivates an inactive provider or staff record. The static entry point opens a new connection,
 * builds an audit log service on that same connection, and passes both to an instance. That
 * instance loads the record, clears its Inactive flag, saves it and writes an audit entry. The
 * save and the audit entry are committed together, and either failing rolls the connection back.
 * Any exception is written to the console and becomes a false result.
 */
using System;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Common.Finance;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider
{
    public class ActivateProviderController
    {
        private readonly IConnection _connection;
        private readonly IAuditLogService _auditService;

        /// <summary>
        /// Both dependencies are expected to share one connection, as ActivateProviderStaff
        /// arranges, so the audit write lands in the transaction that Commit or Rollback ends.
        /// </summary>
        internal ActivateProviderController(IConnection con, IAuditLogService service)
        {
            _connection = con;
            _auditService = service;
        }

        internal bool Activate_ProviderStaff(string providerId)
        {
            try
            {
                var communicator = new BasicRallatoDao(_connection);
                ActivateProviderRecord record;
                // The permission check runs only after the load succeeds; a missing record or a
                // missing PracticeResourceSetup right falls through to return false without
                // opening the connection.
                if (communicator.Load(new object[] { 1, providerId }, out record) && Password.CheckRights(Rallato.Common.Security.EPermission.PracticeResourceSetup))
                {
                    _connection.Open(true);
                    record.Inactive = false;
                    if (communicator.Update(record))
                    {
                        if (_auditService.WriteAuditLogEntry(new ActivateProviderAuditLogElement(providerId)))
                        {
                            _connection.Commit();
                            return true;
                        }
                        _connection.Rollback();
                    }
                    else
                    {
                        _connection.Rollback();
                    }
                }
            }
            catch (Exception e)
            {

                // Failures only reach the console; the caller sees nothing but false.
                Console.WriteLine("[E]Unable to activate provider [" + providerId + "]: " + e.Message);
            }
            return false;
        }

        public static bool ActivateProviderStaff(string providerId)
        {
            using (var con = Manager.GetNewConnection())
            {
                var controller = new ActivateProviderController(con, new AuditProvider.Service.AuditLogService(con));
                return controller.Activate_ProviderStaff(providerId);
            }
        }

        /// <summary>
        /// Audit entry whose whole content is the provider id returned by ToString, with itself as
        /// Root.
        /// </summary>
        private class ActivateProviderAuditLogElement : IAuditLogEntry, IAuditElement
        {
            private readonly string _providerId;

            public ActivateProviderAuditLogElement(string providerId)
            {
                _providerId = providerId;
            }

            public EAuditType Type { get { return EAuditType.AuditTypeActivateProvider; } }

            public IAuditElement Root
            {
                get { return this; }
            }

            public override string ToString()
            {
                return _providerId;
            }
        }
    }

}
