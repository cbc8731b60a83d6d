/*
 * Supplies claim attachments from the document center, either chosen by the user in a selection
 * form or collected automatically. The automatic path loads the patient's documents within a
 * configured date window and keeps those whose category requirement matches a REQUIREMENT
 * identifier on the target. For secondary dental claims it also adds the newest EOB, then sends
 * all the records to the broker as one "Attachment"/"Add" request. The form path reads the current
 * selections through a broker query and then calls CreateAttachments and DeleteAttachments, which
 * turn each document into one record per page. A broker subscription opens the settings form.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Documents;
using Rallato.PORep.Claims;
using Rallato.PORep.Misc;
using Rallato.Common.RecurringTasks;
using System.Linq;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
	public class DCAttachmentProvider : BaseDCAttachProvider
	{
		public override string Title => "Document Center";

		public override string GUID => DCA_PROVIDER_GUID;

		public override void SetBroker(IStandardBroker broker)
		{
			base.SetBroker(broker);
			// The subscription is keyed by this provider's GUID, so a "Settings" request routed
			// here opens the settings form; it relies on _broker being set by the base call just
			// above.
			_broker.RegisterNewSubscription("Settings", GUID, HandleSettingsFormRequest);
		}

		public override void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
		{
			ManageDCAttachmentForm.Launch(new DCManageAttachmentViewModel(this));
		}

		/// <summary>
		/// The broker is always told Success, even when the form throws; the exception is only
		/// written to the console.
		/// </summary>
		private IBrokerRequestResult HandleSettingsFormRequest(string key, string operation, object[] items)
		{
			BrokerRequestResult brokerRequestResult = new BrokerRequestResult(EBrokerRequestResult.Success);

			using (var mgr = new DocumentManager())
			{
				try
				{
					ClaimAttachmentSettingsForm.Launch(mgr);
				}
				catch (Exception ex)
				{
					Console.WriteLine("[E]There was an issue with the document claim attachment settings form. " + ex.Message);
				}
			}

			return brokerRequestResult;
		}

		public override void ProcessAutoAttachmentRequest()
		{
			AttachmentTargetDataDTO targetData = GetTargetData();
			// Returns early when the target has no entity identifiers, because no document could
			// then match a requirement.
			if (targetData != null && targetData.EntityIndentifiers.Count <= 0)
			{
				return;
			}
			IDocumentAttachmentEntity patient = GetPatient(targetData);
			if (patient != null && patient.IsValid)
			{
				// The using declaration disposes the manager when the if block ends, after the
				// documents and records are built.
				using var documentManager = new DocumentManager();
				var documents = LoadPossiblyRelevantDocuments(patient, documentManager);
				var eAttachments = GetAttachmentsForDocuments(targetData, documents, patient, documentManager);
				if (eAttachments.Count > 0)
					_broker.MakeRequest(this, "Attachment", "Add", eAttachments.ToArray());
			}
		}

		/// <summary>
		/// A document is added at most once: the inner loop stops at its first matching
		/// requirement. After the loop, the last EOB is appended unless a record with the same
		/// AttachmentKey is already in the list.
		/// </summary>
		private List<ElectronicAttachmentRecord> GetAttachmentsForDocuments(AttachmentTargetDataDTO targetData, List<DCDocument> documents, IDocumentAttachmentEntity pat, DocumentManager man)
		{
			List<ElectronicAttachmentRecord> list = new List<ElectronicAttachmentRecord>();
			foreach (DCDocument document in documents)
			{
				foreach (AttachmentEntityIdentifier item in targetData.EntityIndentifiers.Where((AttachmentEntityIdentifier x) => x.EntityType == "REQUIREMENT").ToList())
				{
					if (EnumHelper.StringValue(document.Category.ClaimAttachmentRequirement) == item.EnityInfo)
					{
						list.AddRange(CreateEAttach(document));
						break;
					}
				}
			}
			ElectronicAttachmentRecord lastEOB = GetLastEOB(pat, man);
			// The duplicate test compares AttachmentKey, so an EOB already picked up by a
			// requirement match is not added a second time.
			if (lastEOB != null && list.Count((ElectronicAttachmentRecord x) => x.AttachmentKey == lastEOB.AttachmentKey) == 0)
			{
				list.Add(lastEOB);
			}
			Console.WriteLine($"[D]DCAttachmentProvider created {list.Count} attachment[s] for {targetData.TargetData.EntityId}");
			return list;
		}

		/// <summary>
		/// Returns null unless the ledger option "AutoCollectEOB" (default true) is on and the
		/// target is a claim whose EnityInfo is "SecondaryDentalClaim". Otherwise it takes the
		/// EOB-category document with the latest ReferenceDate on or after the cutoff, and uses
		/// only the first record that CreateEAttach returns.
		/// </summary>
		private ElectronicAttachmentRecord GetLastEOB(IDocumentAttachmentEntity pat, DocumentManager man)
		{
			if (OptionsRecord.GetOptionsValue("Ledger", "AutoCollectEOB", defaultValue: true) && GetTargetData().TargetData.IsClaim && GetTargetData().TargetData.EnityInfo == "SecondaryDentalClaim")
			{
				DateTime cutoffDate = GetAutoAttachDateRange();
				DCDocument dCDocument = (from x in man.LoadDocumentsForEntity(pat.AttachmentKey).Where((DCDocument x) => x.Category.IsEOBCategory && x.ReferenceDate >= cutoffDate)
				orderby x.ReferenceDate descending
				select x).FirstOrDefault();
				if (dCDocument != null)
				{
					return CreateEAttach(dCDocument)[0];
				}
			}
			// This message is also logged when the option or claim-type check fails, not only when
			// no EOB exists.
			Console.WriteLine("[D]No relevant EOB document found for " + GetTargetData().TargetData.EntityId + " ");
			return null;
		}

		/// <summary>
		/// A document is kept only if its ReferenceDate is on or after the cutoff, its X12DefId is
		/// nonzero, and its format is Image or PDF.
		/// </summary>
		private List<DCDocument> LoadPossiblyRelevantDocuments(IDocumentAttachmentEntity pat, DocumentManager man)
		{
			DateTime cutoffDate = GetAutoAttachDateRange();
			return (from x in new List<DCDocument>(man.LoadDocumentsForEntity(pat.AttachmentKey))
			where x.ReferenceDate >= cutoffDate && x.X12DefId > 0 && (x.DocumentFormat == EDocumentFormat.Image || x.DocumentFormat == EDocumentFormat.PDF || x.DocumentFormat == EDocumentFormat.Image)
			select x).ToList();
		}

		/// <summary>
		/// Passes the configured offset unit and count, together with DateTime.Today, to the
		/// helper; the date it returns is the earliest ReferenceDate that both document loaders
		/// accept.
		/// </summary>
		private DateTime GetAutoAttachDateRange()
		{
			ERelativeDateOffset aTPrintRelativeDateOffset = DCSettingsManager.AutoAttachRelativeOffset;
			int aTPrintRelativeValue = DCSettingsManager.AutoAttachRelativeValue;
			return RecurrancePatternExtensionHelper.GetOffsetToPriorDate(aTPrintRelativeDateOffset, aTPrintRelativeValue, DateTime.Today);
		}

		/// <summary>
		/// The broker may return the current attachments for this GUID as XML strings or as
		/// IAttachmentData objects; both are reduced to a list of distinct Item1 values. A failed
		/// query, an empty result or an unexpected data type is logged and gives an empty list.
		/// </summary>
		public List<int> GetCurrentSelections()
		{
			List<int> list = new List<int>();
			IBrokerRequestResult brokerRequestResult = _broker.MakeRequest(this, "Attachment", "Query", GUID);
			if (brokerRequestResult.Success && brokerRequestResult.Results != null && brokerRequestResult.Results.Length != 0)
			{
				if (brokerRequestResult.Results[0].Data is string[] attachDataArray)
				{
					foreach (string xSerializedData in attachDataArray)
					{
						// Each string is deserialized from XML into an AttachmentDataSerializer
						// before its key is decoded.
						IAttachmentData data = XMLisfier.FromXML<AttachmentDataSerializer>(xSerializedData);
						ExtractSelectionKeys(list, data);
					}
				}
				else if (brokerRequestResult.Results[0].Data is IAttachmentData[] dataArray)
				{
					IAttachmentData[] array2 = dataArray;
					foreach (IAttachmentData data2 in array2)
					{
						ExtractSelectionKeys(list, data2);
					}
				}
				else
				{
					Console.WriteLine("[E]Unexpected  request result encountered in DCAttachmentProvider");
				}
			}
			else
			{
				Console.WriteLine("[E]Unable to Query Attachments in DCAttachmentProvider.");
			}
			return list;
		}

		/// <summary>
		/// Item1 of the decoded key is added only if it is not already present, so several records
		/// that decode to the same value give a single entry.
		/// </summary>
		private void ExtractSelectionKeys(List<int> returnValue, IAttachmentData data)
		{
			int item = GetDocumentDataFromKey(data.AttachmentKey).Item1;
			if (!returnValue.Contains(item))
			{
				returnValue.Add(item);
			}
		}

		/// <summary>
		/// Builds one record per page, keyed by document id and page index. The reference date and
		/// X12 id come from a DCDocument when there is one; otherwise they fall back to CreatedDate
		/// and 0. An empty list returns true without calling the broker.
		/// </summary>
		internal bool CreateAttachments(List<DCSelectAttachmentDocument> addItems)
		{
			List<IAttachmentData> list = new List<IAttachmentData>();
			foreach (DCSelectAttachmentDocument addItem in addItems)
			{
				int num = 0;
				byte x12Id = 0;
				DateTime referenceDate = addItem.CreatedDate;
				if (addItem.Document is DCDocument dCDocument)
				{
					referenceDate = dCDocument.ReferenceDate;
					x12Id = dCDocument.X12DefId;
				}
				for (int i = 0; i < addItem.Document.NumberOfPages; i++)
				{
					AttachmentDataSerializer data = new AttachmentDataSerializer
					{
						AttachmentKey = GetKeyString(addItem.DocumentId, i),
						AttachmentSource = GUID,
						AttachmentAcquireDate = referenceDate,
						Description = GetAttachmentDescription(addItem.Description, addItem.Document.NumberOfPages, i),
						Orientation = addItem.Document.DocumentPages[num].Orientation,
						X12Id = x12Id
					};
					// num advances with i, so each record's Orientation is taken from the page at
					// the same index.
					num++;
					list.Add(data);
				}
			}
			Console.WriteLine($"[D]DCAttachProvider is requesting addition of {list.Count} attachment[s].");
			if (list.Count > 0)
				return _broker.MakeRequest(this, "Attachment", "Add", list.ToArray()).Success;
			return true;
		}

		/// <summary>
		/// Delete records carry only the key and the source, built per page with the same
		/// GetKeyString call as CreateAttachments, so they name the same keys that were added.
		/// </summary>
		internal bool DeleteAttachments(List<DCSelectAttachmentDocument> deleteItems)
		{
			List<IAttachmentData> list = new List<IAttachmentData>();
			foreach (DCSelectAttachmentDocument deleteItem in deleteItems)
			{
				for (int i = 0; i < deleteItem.Document.NumberOfPages; i++)
				{
					AttachmentDataSerializer data = new AttachmentDataSerializer
					{
						AttachmentKey = GetKeyString(deleteItem.DocumentId, i),
						AttachmentSource = GUID
					};
					list.Add(data);
				}
			}
			Console.WriteLine($"[D]DCAttachProvider is requesting deletion of {list.Count} attachment[s].");
			if (list.Count > 0)
				return _broker.MakeRequest(this, "Attachment", "Delete", list.ToArray()).Success;
			return true;
		}
	}
}
