/*
 * Keeps enhanced report records in the database in step with the ZENI files that hold each
 * report's data. Each operation opens a BasicRallatoDao on the one shared connection and disposes
 * it afterwards, and a ReportZENIManager is built per call from the report's SourceGUID.
 * GetReports caches the loaded list until a reload is requested. Delete removes the ZENI data
 * before the row. The data-carrying Update writes the ZENI file and then saves the record, one
 * call at a time per instance.
 */
using Rallato.Common.Reports;
using Rallato.POAssist.Zeni.Reports;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using Rallato.Persist.Core;
using Rallato.ReportManager.Core.Data;
using Rallato.Persist;
using System.Threading;
using Rallato.Persist.Common;

namespace Rallato.ReportManager.Core
{
    public interface IReportDataManager
    {
        IEnumerable<IEnhancedReport> GetReports(bool reload);

        IEnhancedReport Create(ReportData metadata, string templateGUID);

        bool Delete(IEnhancedReport report);

        bool Delete(IEnumerable<IEnhancedReport> reports);

        bool Update(IEnhancedReport report);

        bool Update(IEnhancedReport report, object data);
    }

    public interface IZENIManagerUser
    {
        Func<string, ReportZENIManager> BuildZENIManager { get; }
    }

    public class ReportDataManager : IReportDataManager, IZENIManagerUser
    {
        IEnumerable<IEnhancedReport> _reportRecords;

        /// <summary>
        /// The mutex is unnamed and created unowned, so it only serialises the data-carrying Update
        /// across threads that share this one instance.
        /// </summary>
        private Mutex mut = new Mutex(false);

        private readonly ILog _log = Logging.MakeLogger(typeof(ReportDataManager));
        private readonly Persist.Common.IConnection _connection;

        public ReportDataManager() : this(Manager.GetNewConnection())
        {            
        }

        public ReportDataManager(IConnection connection)
        {
            _connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
        }

        /// <summary>
        /// Each read of the property yields a new delegate, and each call of that delegate builds a
        /// new ReportZENIManager for the given GUID.
        /// </summary>
        public Func<string, ReportZENIManager> BuildZENIManager => new Func<string, ReportZENIManager>( (guid) =>
        {
            return (new ReportZENIManager(guid));
        });

        public IEnumerable<IEnhancedReport> GetReports(bool reload)
        {
            // The first call always loads from the database. Later calls return the same cached
            // sequence unless reload is true.
            if (_reportRecords == null || reload)
            {
                using (var dao = new Persist.BasicRallatoDao(_connection))
                {                    
                    _reportRecords = dao.LoadAll<EnhancedReportRecord>();
                }
            }
            return _reportRecords;
        }

        public IEnhancedReport Create(ReportData metadata, string templateGUID)
        {
            try
            {
                var date = _connection.GetServerTime();

                var r = new EnhancedReportRecord(metadata, date, templateGUID);

                // Returns null both when Insert reports false and when any step throws, including
                // the server-time read. The exception is logged and echoed to the console, not
                // rethrown.
                using (var dao = new Persist.BasicRallatoDao(_connection))
                    if (dao.Insert(r))
                        return r;
            }
            catch (Exception ex)
            {
                var text = "Report record was not created : " + ex.Message;
                _log.Error(text, ex);
                Console.WriteLine(text);
            }
            return null;
        }

        public bool Delete(IEnhancedReport report)
        {
            // The ZENI data is deleted first and its outcome is not checked, so the result
            // reflects only the database delete. A null report throws when SourceGUID is read.
            var zenimgr = BuildZENIManager(report.SourceGUID);
            zenimgr.Delete(report.Id);
            using (var dao = new Persist.BasicRallatoDao(_connection))
                return dao.Delete(report);
        }

        public bool Delete(IEnumerable<IEnhancedReport> reports)
        {
            // Stops at the first report that fails, leaving the reports before it deleted. An
            // empty sequence returns true.
            bool failure = false;

            foreach (var r in reports)
            {
                if (!Delete(r))
                {
                    failure = true;
                    break;
                }
            }

            return !failure;
        }

        public bool Update(IEnhancedReport report)
        {
            using (var dao = new BasicRallatoDao(_connection))
                return dao.Update(report);
        }

        public bool Update(IEnhancedReport report, object data)
        {
            try
            {
                mut.WaitOne();

                var zeniManager = BuildZENIManager(report.SourceGUID);
                // The original type is kept for CreateZeniFile, while the record is switched to
                // the mapped file data type. That mapped type stays on the record even if
                // generation fails.
                var type = report.ReportDataType;

                report.ReportDataType = type.MapToFileDataType();
                // Status is set to Generated before saving so the stored row holds it. If
                // CreateZeniFile fails, the short-circuit skips Update, and GenerationError is set
                // only on the in-memory object.
                report.Status = EEnhancedReportStatus.Generated;

                if (!zeniManager.CreateZeniFile(report.Id, data, type) || !Update(report))
                {
                    report.Status = EEnhancedReportStatus.GenerationError;
                }
                return report.Status == EEnhancedReportStatus.Generated;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
            finally
            {
                mut.ReleaseMutex();
            }
        }
    }
}
