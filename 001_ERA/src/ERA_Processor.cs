/*
 * Processes one ERA/EOB message: it parses the JSON into a PackageModel and, under a lock shared
 * by every instance, writes the batch, acknowledges it and may file HTML copies in the document
 * center. The write checks the EobId for an existing record, may save the raw batch, then saves
 * the structured data. A failed write sends no acknowledgement, and a duplicate is acknowledged
 * and goes no further. Data-access objects are created on first use into static fields through
 * protected virtual getters.
 */
using System;
using System.Threading.Tasks;
using Rallato.Common;
using Rallato.Common.SocketService;
using Rallato.Persist.Common;
using Rallato.Shared.Nondb;
using Rallato.Persist.Core;
using Brivino.Logging;
using ERA.DAL;
using ERA.Html;
using ERA.Models;
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA
{
	public class ERA_Processor : IMessageHandler
	{
		private static readonly ILog log = Logging.MakeLogger<ERA_Processor>();
		/// <summary>
		/// The field is static, so the lock in Execute serializes messages across every instance in
		/// the process, not only calls on one object.
		/// </summary>
		static volatile object lockObject = new object();

		enum WriteResult
		{
			Success = 0,
			Duplicate = 1,
			Failed = 2,
		};

		/// <summary>
		/// Each of these is static and is set on first use by its getter, then reused by every
		/// instance.
		/// </summary>
		static IAcknowledgementDao acknowledgementDao = null;
		static IEobClaimDao eobClaimDao = null;
		static ISaveRawEraDao saveRawEraDao = null;
		static ISaveEraFeatureFlipper saveEraFeatureFlipper = null;

		public string GUID => "02817618-a035-49b8-8d8e-5a6b7aacce50";

		/// <summary>
		/// A null or empty message is logged and dropped. A message that does not parse yields null
		/// and is dropped without acknowledgement.
		/// </summary>
		public void Execute(string message, Func<Task<string>> getToken)
        {
			if (String.IsNullOrEmpty(message))
			{
				log?.Info("No JSON to read");
				return;
			}

			PackageModel eraPackage = ParseJson(message);

			if (eraPackage == null)
				return;

			lock (lockObject)
			{
                WriteResult result = WriteEraJsonToDB(eraPackage.Data, out int insuranceId, out int eobBatchId);

				if (result != WriteResult.Failed)
				{
					GetAcknowledgementDao().SendAcks(eraPackage.AcknowledgeUrls, getToken);

					if (result == WriteResult.Duplicate)
						return;

					// The combined page is filed under Payer.InsuranceId, so it must hold the id
					// returned by the save before the pages are written.
					eraPackage.Data.Payer.InsuranceId = insuranceId;

					if (CopyToDocCtr())
					{
						WriteCombinedHtmlPageToDocumentCenter(eraPackage.Data, eobBatchId);
						WriteIndividualHtmlPagesToDocumentCenter(eraPackage.Data);
					}
				}
			}
		}

		/// <summary>
		/// A missing option falls back to 1. Any non-zero value turns copying on, and 0 turns it
		/// off.
		/// </summary>
		protected virtual bool CopyToDocCtr()
		{
			int value = OptionsProvider.Default.GetOptionValue(OptionKey.CopyeEobToDocCenter, 1);// default to yes for CopyeEobToDocCenter option in tblOption
			return value != 0;
		}

		protected virtual IAcknowledgementDao GetAcknowledgementDao()
		{
			if (acknowledgementDao == null)
			{
				acknowledgementDao = new AcknowledgementDao();
			}

			return acknowledgementDao;
		}

		protected virtual ISaveRawEraDao getSaveRawEraDao()
		{
			if (saveRawEraDao == null)
			{
				saveRawEraDao = new SaveRawEraDao();
			}

			return saveRawEraDao;
		}

		protected virtual ISaveEraFeatureFlipper getSaveEraFeatureFlipper()
		{
			if (saveEraFeatureFlipper == null)
			{
				saveEraFeatureFlipper = new SaveEraFeatureFlipper();
			}

			return saveEraFeatureFlipper;
		}

		/// <summary>
		/// Matches ERA, EOB or EEOB without regard to case. A null type is unequal to all three, so
		/// it returns false.
		/// </summary>
		public bool CanHandleType(string type)
		{
			return "ERA".Equals(type, StringComparison.InvariantCultureIgnoreCase)
				|| "EOB".Equals(type, StringComparison.InvariantCultureIgnoreCase)
				|| "EEOB".Equals(type, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// The out values are zeroed first, so a duplicate or failed write reports 0 for both. A
		/// null batch throws inside the try and, like any other exception there, is logged and
		/// becomes Failed.
		/// </summary>
		private WriteResult WriteEraJsonToDB(IDataModel eraBatch, out int insuranceId, out int eobBatchId)
		{
            using IConnection connection = GetConnection();
			insuranceId = 0;
			eobBatchId = 0;

			try
			{
				if (eraBatch == null)
				{
					throw new ArgumentNullException("eraBatch", "No data was provide in batch");
				}

				if (IsEobDuplicate(eraBatch, connection))
                {
					log?.Info($"Writing a duplicate EOB: {eraBatch.EobId}");

					return WriteResult.Duplicate;
				}

				SaveRawEraToDb(eraBatch, connection);

				int returnCode = SaveToDB(connection, eraBatch, out insuranceId, out eobBatchId);

				// The save's return code decides the result: any non-zero value, e.g. 1, is
				// Success, and 0 is Failed.
				return returnCode != 0 ? WriteResult.Success : WriteResult.Failed;
			}
			catch (Exception ex)
			{
				log?.Error("Writing JSON to DB failed : " + ex.Message);
			}

			return WriteResult.Failed;
		}

		private void SaveRawEraToDb(IDataModel eraBatch, IConnection connection)
		{
			// The raw copy is written only when the feature flag reports it available, on the same
			// connection and before the structured save.
			if (getSaveEraFeatureFlipper().IsSaveRawEraFeatureAvailable())
			{
				ISaveRawEraDao dao = getSaveRawEraDao();
				dao.Save(eraBatch.EobId, eraBatch, connection);
			}
		}

		private bool IsEobDuplicate(IDataModel eraBatch, IConnection connection)
		{
			IEobClaimDao eobClaimDao = GetEobClaimDao();
			bool isDuplicate = eobClaimDao.Exists(eraBatch.EobId.ToString(), connection);
			return isDuplicate;
		}

		protected virtual IEobClaimDao GetEobClaimDao()
		{
			if (eobClaimDao == null)
			{
				eobClaimDao = new EobClaimExist();
			}

			return eobClaimDao;
		}

		protected virtual int SaveToDB(IConnection connection, IDataModel eraBatch, out int insuranceId, out int eobBatchId)
		{
			return ERA_API_DAL_Service.Save(connection, eraBatch, out insuranceId, out eobBatchId);
		}

		protected virtual IConnection GetConnection()
		{
			return Manager.GetNewConnection();
		}

		/// <summary>
		/// Returns false without writing when Payer or ClaimInfo is null. Otherwise it renders all
		/// claims into one form, stores it under the payer's insurance id and records the document
		/// id on the row Execute names with the batch id.
		/// </summary>
		public virtual bool WriteCombinedHtmlPageToDocumentCenter(IDataModel batch, int eobClaimId)
		{
			if (!BatchIsValid(batch))
			{
				return false;
			}

			string htmlBlock = HtmlDocFuncs.CreateMultiClaimForm(batch);
            using IConnection c = GetConnection();
			DocCenterBiz biz = new DocCenterBiz(c);
			biz.SaveHTML_InsCarrierToDocCenter(batch.Payer.InsuranceId, htmlBlock, batch.Payer.PayerName, out int documentId);
			ClaimBatchDAL.Update_DCAttachmentId(eobClaimId, documentId, c);
			return true;
		}

		/// <summary>
		/// Uses one open connection for all claims. For each index it renders that claim alone,
		/// finds the patient from PmsClaimId, stores the page and records the document id on the
		/// claim's EobClaimId row.
		/// </summary>
		public virtual bool WriteIndividualHtmlPagesToDocumentCenter(IDataModel batch)
		{
			if (!BatchIsValid(batch))
			{
				return false;
			}

            using (IConnection c = GetConnection())
			{
				c.Open();
				DocCenterBiz biz = new DocCenterBiz(c);

				for (int idx = 0; idx < batch.ClaimInfo.Count; idx++)
				{
					ClaimInfoModel claimInfo = batch.ClaimInfo[idx];

					// An EobClaimId of 0 means there is no saved row to attach to. The claim is
					// logged and skipped so the rest of the batch is still filed.
					if (claimInfo.Patient.EobClaimId == 0)
					{
						log?.Error("The saved EOBClaim is not setup to generate an HTML version to save to the document center.");
						continue;
					}

					int rallatoPatientId = ERA_API_DAL_Service.GetRallatoPatientId(c, claimInfo.PmsClaimId);
					string htmlBlock = HtmlDocFuncs.CreateSingleClaimForm(batch, idx);
					int documentId = biz.SaveHTML_PatToDocCenter(rallatoPatientId, htmlBlock, batch.Payer.PayerName);
					ClaimDAL.Update_DCAttachmentID(claimInfo.Patient.EobClaimId, documentId, c);
				}
			}

			return true;
		}

		public bool BatchIsValid(IDataModel batch)
		{
			// An empty ClaimInfo list still passes, and then no per-claim pages are written.
			return (batch?.ClaimInfo is not null && batch?.Payer is not null);
		}

		/// <summary>
		/// Errors on single members are logged and marked handled, so parsing goes on and leaves
		/// those members at their defaults. JSON nulls are ignored, so objects made by constructors
		/// stay non-null. Any other exception returns null.
		/// </summary>
		public PackageModel ParseJson(string eraJson)
		{
			log?.Info("Parsing JSON");

			try
			{
				return JsonConvert.DeserializeObject<PackageModel>(eraJson, new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore,
					Error = (sender, args) =>
					{
						log.Error("Unexpected data sent by the server", args.ErrorContext.Error);
						args.ErrorContext.Handled = true;
					}
				});
			}
			catch (Exception ex)
			{
				log?.Error("Exception thrown while Parsing JSON: ");
				log?.Error(ex.Message);
			}

			return null;
		}
	}
}
