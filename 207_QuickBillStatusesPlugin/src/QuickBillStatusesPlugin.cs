/*
 * Handles "StatementStatusUpdate" messages by deserializing the JSON into StatusesServiceData,
 * passing its Data to the statuses controller, then sending acknowledgements to its
 * AcknowledgeUrls using the supplied token callback. The update and the acknowledgements run under
 * one static lock, so messages are processed one at a time across all instances. Errors are logged
 * rather than thrown to the caller.
 */
using System;
using System.Threading.Tasks;
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Main;
using ERA.DAL;
using ERA.Interfaces;
using Brivino.Logging;
using Newtonsoft.Json;
using Rallato.Common.SocketService;

namespace QuickBillStatusesPlugin
{
  public class QuickBillStatusesPlugin : IMessageHandler
  {
    private static readonly ILog log = Logging.MakeLogger(typeof(QuickBillStatusesPlugin));
    private IAcknowledgementDao acknowledgementDao;

    /// <summary>
    /// Static, so it is shared by every plugin instance.
    /// </summary>
    private static readonly object LockObject = new object();
    private const string STATEMENT_STATUS_UPDATE = "StatementStatusUpdate";

    public string GUID { get { return "DB72D012-1348-4FB4-A707-5F69CAAB5450"; } }

    public bool CanHandleType(string type)
    {
      // Case-sensitive match; a null type gives false.
      return STATEMENT_STATUS_UPDATE.Equals(type);
    }

    public void Execute(string message, Func<Task<string>> getToken)
    {
      try
      {
        log.Info($"Received QuickBill statement status message: {message}");
        // Runs on every message, before the payload is parsed.
        IocContainerQuickBill.Initialize();
        var statusesServiceData = JsonConvert.DeserializeObject<StatusesServiceData>(message);
        lock (LockObject)
        {
          try
          {
            ProcessQuickBillStatusesController.Factory.Make().Execute(statusesServiceData.Data);
          }
          catch (Exception exception)
          {
            log.Warn($"Update database failed, message: {message}", exception);
            return;
          }
          // Acknowledgements are sent only when the database update succeeded, so a failed
          // update leaves the message with the sender; only a failure here or in parsing
          // reaches the outer handler.
          GetAcknowledgementDao().SendAcks(statusesServiceData.AcknowledgeUrls, getToken);
        }
      }
      catch (Exception exception)
      {
        log.Error($"Unable to handle QuickBill statuses import, message: {message}", exception);
      }
    }

    protected virtual IAcknowledgementDao GetAcknowledgementDao()
    {
      // Created on first use and then reused by this instance; subclasses can override it to
      // supply another DAO.
      return acknowledgementDao ?? (acknowledgementDao = new AcknowledgementDao());
    }

  }
}
