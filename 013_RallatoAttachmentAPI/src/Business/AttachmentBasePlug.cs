/*
 * Serves broker requests about the attachments of one target. The constructor subscribes handlers
 * for adding, updating, deleting, querying, auto-creating, fetching images, exporting and sizing,
 * plus non-electronic adds and updates and a target-data query. Attachment metadata is stored as
 * ElectronicAttachmentRecord rows keyed by the broker's EATarget and TargetId, while image content
 * is cached in a document managed by an AttachmentZENIManager built for the same target. Handlers
 * accept IAttachmentData objects or their serialized strings and report per-item outcomes in a
 * BrokerRequestResult. Adds and deletes change the database first, then the cached document, and
 * hand the changed records back to the broker through Execute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Rallato.AttachmentAPI.Properties;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Claims;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;
using Brivino.Logging;

namespace Rallato.AttachmentAPI.Business
{
    /// <summary>
    /// Abstract base: the single abstract member supplies target data, and every handler below is
    /// private and reachable only through the subscriptions made in the constructor.
    /// </summary>
    public abstract class AttachmentBasePlug
    {
        /// <summary>
        /// Supplies the target kind (EATarget) and TargetId that scope every query, and carries the
        /// Execute calls that hand changes back out.
        /// </summary>
        protected readonly AttachmentBroker _broker;
        /// <summary>
        /// Manages the cached image document for the current target; it is created once in the
        /// constructor from the broker's EATarget.
        /// </summary>
        protected readonly AttachmentZENIManager _loader;
        /// <summary>
        /// Key and operation strings used both for registering subscriptions and for the Execute
        /// calls that re-publish changes.
        /// </summary>
        public const string ATTACHMENT_KEY = "Attachment";
        public const string NONELECT_ATTACHMENT_KEY = "NonElectronicAttachment";
        public const string DELETEALL_OPERATION = "DeleteAll";
        public const string AUTOCREATE_OPERATION = "AutoCreate";
        public const string GET_DATA = "GetData";
        public const string EXPORT_OPERATION = "Export";
        public const string GET_SIZE = "GetSize";
        public const string TARGETDATA_KEY = "TargetData";

        #region Helper Functions

        /// <summary>
        /// Implemented by subclasses; GetTargetData serializes whatever it returns with ToXML for
        /// the TargetData Query request.
        /// </summary>
        protected abstract AttachmentTargetDataDTO GetTargetDTOData();
        #endregion

        /// <summary>
        /// Every log call below uses the null-conditional operator, so a missing logger skips
        /// logging instead of throwing.
        /// </summary>
        private static readonly ILog log = Logging.MakeLogger(typeof(AttachmentBasePlug));

        /// <summary>
        /// Registration must happen here because the broker reaches these private handlers only
        /// through the delegates passed in; the loader is built before registering so it is ready
        /// when any handler runs.
        /// </summary>
        public AttachmentBasePlug(AttachmentBroker broker)
        {
            _broker = broker;
            _loader = new AttachmentZENIManager(_broker.EATarget);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, "Add", AddAttachment);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, "Delete", DeleteAttachment);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, DELETEALL_OPERATION, DeleteAllAttachment);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, "Query", GetAttachments);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, "Update", UpdateAttachment);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, AUTOCREATE_OPERATION, DoAutoCreate);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, GET_DATA, GetAttachmentData);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, EXPORT_OPERATION, ExportAttachments);
            _broker.RegisterNewSubscription(ATTACHMENT_KEY, GET_SIZE, GetZipSize);
            _broker.RegisterNewSubscription(NONELECT_ATTACHMENT_KEY, "Add", AddNonElectoricAttachment);
            _broker.RegisterNewSubscription(NONELECT_ATTACHMENT_KEY, "Update", UpdateNonElectoricAttachment);
            _broker.RegisterNewSubscription(TARGETDATA_KEY, "Query", GetTargetData);

        }

        /// <summary>
        /// Reports the loader's total file size for the current target as a double; the result
        /// carries a Success entry even when the size is 0.
        /// </summary>
        private IBrokerRequestResult GetZipSize(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Undefined);

            double fileSize = 0;

            fileSize += _loader.GetTotalFileSize(_broker.TargetId);

            result.AddResult(EBrokerRequestResult.Success, fileSize);

            return result;
        }


        /// <summary>
        /// The result is built as Success, and a Failure entry is added if either step fails.
        /// </summary>
        private IBrokerRequestResult DeleteAllAttachment(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Success);

            // The database rows are deleted first; because of the short-circuit ||, a failed
            // database delete means DeleteDocument is never attempted.
            if (!ElectronicAttachmentRecord.DeleteAllAttachmentsForTarget(_broker.EATarget, _broker.TargetId) ||
                !_loader.DeleteDocument(_broker.TargetId))
            {
                log?.Error("Unable to process DeleteAllAttachment request.");
                result.AddResult(EBrokerRequestResult.Failure, null);
            }
            return result;
        }

        /// <summary>
        /// items[0] must be a string; it is passed to UnpackDocuments along with the TargetId, and
        /// there is no guard for an empty array or a non-string value.
        /// </summary>
        private IBrokerRequestResult ExportAttachments(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Success);

            if (_loader.UnpackDocuments(_broker.TargetId, (string)items[0]))
            {
                log?.Info(string.Format("ExportAttachments Success {0}", _broker.TargetId));
                result.AddResult(EBrokerRequestResult.Success, null);
            }
            else
            {
                log?.Error(string.Format("ExportAttachments Failure {0}", _broker.TargetId));
                result.AddResult(EBrokerRequestResult.Failure, null);
            }

            return result;
        }
        private IBrokerRequestResult GetTargetData(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Success);
            result.AddResult(EBrokerRequestResult.Success, GetTargetDTOData().ToXML());
            return result;
        }

        /// <summary>
        /// Adds exactly one result per input item: Success with an Image, Failure with a message
        /// when no image is found, or Failure with the original item when an exception is caught.
        /// </summary>
        private IBrokerRequestResult GetAttachmentData(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Success);

            foreach (object item in items)
            {
                // Items may arrive as IAttachmentData objects or as serialized strings; a string
                // that fails to deserialize leaves data null, and the exception this causes below
                // is caught and reported as a Failure for that item.
                var data = item as IAttachmentData;
                if (data == null && item is string)
                {
                    EAttachmentData.TryDeserialize(item as string, out data);
                }

                try
                {
                    Image retv;
                    // A record whose source equals this fixed identifier gets the bundled
                    // NonElectronic resource image rather than a lookup in the cached document.
                    if (data.AttachmentSource == "BD11DFB7-F2C7-4AB0-B21F-6495315E055A")
                    {
                        retv = Resources.NonElectronic;
                    }
                    else
                    { 
                        retv = _loader.GetImageForAttachmentIntoMemoryStream(data);

                        if (retv != null)
                        {
                            log?.Info(string.Format("_loader.GetImageForAttachment Success[ Target:{0} ID:{1}]", _broker.TargetId, data.Id));
                        }
                        else
                        {
                            log?.Error(string.Format("_loader.GetImageForAttachment Failure[ Target:{0} ID:{1}]", _broker.TargetId, data.Id));
                        }
                    }
                    //if we get to here we had a miss on the zip file
                    if (retv == null)
                    {
                        // On a cache miss the provider is asked for the data; anything that is not
                        // an Image becomes null through the as cast.
                        retv = GetDataForAttachmentFromProvider(data) as Image;
                        if (retv != null)
                        {
                            log?.Info(string.Format("GetAttachmentData Success[ Target:{0} ID:{1}]", _broker.TargetId, data.Id));
                            // A provider image is written back into the cached document, limited
                            // by GetMaxSize, so the next request for it hits the cache.
                            _loader.AddImageFileToDocument(data, retv, GetMaxSize());
                        }
                    }

                    if (retv != null)
                    {
                        result.AddResult(EBrokerRequestResult.Success, retv);
                    }
                    else
                    {
                        log?.Error(string.Format("GetAttachmentData failed [ Target:{0} ID:{1}]", _broker.TargetId, data.Id));
                        result.AddResult(EBrokerRequestResult.Failure, null, "No image returned for key: " + data.ToXML());
                    }
                }
                catch (Exception ioe)
                {
                    log?.Error("Unable to get attachment data object :", ioe);
                    Exception inner = ioe.InnerException;
                    for (int i = 0; i < 5; i++) //Non-const for loop used to prevent endless loop if inner exception points to self
                    {
                        if (inner == null)
                            break;
                        log?.Error("Unable to get attachment data object InnerException.", inner);
                        inner = inner.InnerException;
                    }
                    result.AddResult(EBrokerRequestResult.Failure, item);
                }
            }
            return result;
        }

        /// <summary>
        /// Steps run in a fixed order: clear existing records, let providers add new ones, then
        /// count what is stored. The result keeps its Undefined status, and no entries are added to
        /// it.
        /// </summary>
        private IBrokerRequestResult DoAutoCreate(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Undefined);

            // Times the whole auto-create run.
            using (new InstrumentationLogger("AttachmentBasePlug.DoAutoCreate"))
            {
                //Delete all the attachment objects for the given target
                DeleteAttachment(ATTACHMENT_KEY, "Delete", GetAttachmentRecords().ToArray());

                //Call all attachmentSources and ask them to provide auto attachable content for this target
                foreach (var attachmentdatasource in _broker.GetAttachmentSources())
                {
                    try
                    {
                        // Only sources whose auto-attach setting is enabled are asked; the setting
                        // is looked up through the source fetched again by its GUID.
                        if (_broker.GetAttachmentSourceAutoAttachEnabled(_broker.GetAttachmentSource(attachmentdatasource.GUID)))
                        {
                            using (new InstrumentationLogger(attachmentdatasource.Title + ":ProcessAutoAttachmentRequest"))
                            {
                                ((IAttachmentProvider)attachmentdatasource).ProcessAutoAttachmentRequest();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // One faulting provider does not stop the others or the counting step.
                        log?.Error("An attachment provider faulted on AutoAttachment request:", e);
                    }

                }

                //Create a dictionary of the different types of attachments we will count and initialize them to 0 
                var attachedTypeCountList = MakeAttachmentCountDictionary();

                // Records are reloaded after the providers ran, so the counts cover everything now
                // stored for the target, including newly added attachments.
                foreach (var createMe in GetAttachmentRecords())
                {
                    UpdateAttachmentCount(attachedTypeCountList, createMe.X12Id);
                }

                UpdateClaimInformation(attachedTypeCountList);
            }

            return result;
        }

        /// <summary>
        /// Seeds one entry per value of EAttachmentCountType, all set to 0.
        /// </summary>
        private static Dictionary<EAttachmentCountType, int> MakeAttachmentCountDictionary()
        {
            Dictionary<EAttachmentCountType, int> attachedTypeCountList = new Dictionary<EAttachmentCountType, int>();
            foreach (EAttachmentCountType eac in Enum.GetValues(typeof(EAttachmentCountType)))
            {
                attachedTypeCountList.Add(eac, 0);
            }

            return attachedTypeCountList;
        }

        /// <summary>
        /// Acts only when the target is a claim and at least one count is above 0; with all counts
        /// at 0, nothing is loaded or saved.
        /// </summary>
        private void UpdateClaimInformation(Dictionary<EAttachmentCountType, int> attachedTypeCountList)
        {
            if (_broker.EATarget == ElectronicAttachmentTarget.Claim)
            {
                if (attachedTypeCountList.Any(i => i.Value > 0))
                {
                    ClmInfoRecord cinfo = ClmInfoRecord.LoadForClaimId(null, _broker.TargetId);
                    // Example: counts RadioGraphs=2, OralImage=1, others 0 set
                    // NumberRadioGraphs=2, NumberOralImages=1 and the remaining mapped fields to
                    // 0. Count types not named in the switch leave the record unchanged.
                    foreach (KeyValuePair<EAttachmentCountType, int> kvp in attachedTypeCountList)
                    {
                        switch (kvp.Key)
                        {
                            case EAttachmentCountType.RadioGraphs:
                                cinfo.NumberRadioGraphs = kvp.Value;
                                break;
                            case EAttachmentCountType.ModelAttach:
                                cinfo.NumberModels = kvp.Value;
                                break;
                            case EAttachmentCountType.OralImage:
                                cinfo.NumberOralImages = kvp.Value;
                                break;
                            case EAttachmentCountType.OtherAttach:
                                cinfo.OtherAttachment = kvp.Value;
                                break;
                        }
                    }

                    bool saved = false;
                    // A non-zero ClaimInfId means the info row exists and is updated; otherwise a
                    // new row is inserted.
                    if (cinfo.ClaimInfId != 0)
                    {
                        saved = cinfo.Update(null);
                    }
                    else
                    {
                        saved = cinfo.Insert(null);

                        // After a successful insert, the claim record is pointed at the new
                        // ClaimInfId; saved then reflects that claim update.
                        if (saved)
                        {
                            ClaimRecord crecord = new ClaimRecord(_broker.TargetId);
                            crecord.ClaimInfoId = cinfo.ClaimInfId;
                            saved = crecord.Update();
                        }
                        else
                        {
                            log?.Error("There was an issue updating the ClaimInfo table.");
                        }
                    }

                    log?.Debug("Claim Info Save was " + (saved ? "Successful" : "UnSuccessful"));
                }
            }
        }

        /// <summary>
        /// Maps an X12Id to its count type through the attachment-type table and adds one. Example:
        /// records with X12Ids that map to OralImage three times leave OralImage at 3.
        /// </summary>
        private void UpdateAttachmentCount(Dictionary<EAttachmentCountType, int> attachedTypeCountList, byte x12Id)
        {

            ElectronicAttachmentTypeRecord eatr = ElectronicAttachmentTypeRecord.LoadById(x12Id);

            attachedTypeCountList[eatr.CountType] = attachedTypeCountList[eatr.CountType] + 1;
        }

        /// <summary>
        /// Resolves the provider from the record's AttachmentSource GUID and asks it for the data
        /// behind AttachmentKey; the return value may be an Image, a file path string or something
        /// else, depending on the provider.
        /// </summary>
        private object GetDataForAttachmentFromProvider(IAttachmentData attachmentRecord)
        {
            return _broker.GetAttachmentSource(attachmentRecord.AttachmentSource).GetData(attachmentRecord.AttachmentKey);
        }

        /// <summary>
        /// Reads the ClaimAttachment/MaxSize option with 1200 as its default, and falls back to
        /// 1200 as well if the lookup throws.
        /// </summary>
        private int GetMaxSize()
        {
            try
            {
                return OptionsRecord.GetOptionsValue("ClaimAttachment", "MaxSize", 1200);
            }
            catch (Exception e)
            {
                log?.Info("Couldn't get the max size defaulting to 1200 :", e);
                return 1200;
            }
        }

        /// <summary>
        /// Loads every attachment record for the broker's current target kind and TargetId.
        /// </summary>
        internal EntityCollection<ElectronicAttachmentRecord> GetAttachmentRecords()
        {
            return ElectronicAttachmentRecord.LoadAllForSourceAndId(_broker.EATarget, _broker.TargetId, null);
        }

        /// <summary>
        /// Returns the records as an array of XML strings under one Success entry; an optional
        /// string in items[0] filters them by AttachmentSource.
        /// </summary>
        private IBrokerRequestResult GetAttachments(string key, string operation, Object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            string typeFilter = items != null && items.Length > 0 && items[0] is string ? (string)items[0] : string.Empty;

            var coll = GetAttachmentRecords(typeFilter);
            var serializedResult = new List<string>();
            coll.ForEach(i =>
            {
                // A record that fails to serialize is logged and left out, so the array can be
                // shorter than the record list.
                try
                {
                    serializedResult.Add(i.ToXML());
                }
                catch (Exception e)
                {
                    log?.Error("[E]Failed to serialize object of type[" + i.GetType().Name + ":", e);
                }
            });
            result.AddResult(EBrokerRequestResult.Success, serializedResult.ToArray());
            return result;
        }

        /// <summary>
        /// With a null, empty or whitespace filter, all records are returned; otherwise only those
        /// whose AttachmentSource exactly equals the filter.
        /// </summary>
        private List<IAttachmentData> GetAttachmentRecords(string filter)
        {
            var filteredList = new List<IAttachmentData>();
            filteredList.AddRange(GetAttachmentRecords());

            if (!string.IsNullOrWhiteSpace(filter))
            {
                filteredList = filteredList.Where(x => x.AttachmentSource == filter).ToList();
            }
            return filteredList;
        }
        private IBrokerRequestResult AddNonElectoricAttachment(string key, string operation, object[] items)
        {
            // The operation string is passed through so the created records are re-published under
            // the same operation.
            return HandleAttachmentCreation(operation, items, true);
        }

        private IBrokerRequestResult UpdateNonElectoricAttachment(string key, string operation, object[] items)
        {
            return HandleUpdateAttachment(items, true);
        }

        private IBrokerRequestResult AddAttachment(string key, string operation, object[] items)
        {
            return HandleAttachmentCreation(operation, items, false);
        }

        private IBrokerRequestResult UpdateAttachment(string key, string operation, object[] items)
        {
            return HandleUpdateAttachment(items);
        }

        /// <summary>
        /// A null items array returns an Undefined result with no entries; items that are neither
        /// IAttachmentData nor strings are skipped without a result.
        /// </summary>
        private IBrokerRequestResult HandleUpdateAttachment(object[] items, bool isNonElectronicType = false)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            if (items == null)
                return result;

            foreach (var item in items)
            {
                // Objects are used as they stand, so with isNonElectronicType set they are
                // expected to implement INonElectornicData.
                if (item is IAttachmentData)
                {
                    PerformDbUpdate(isNonElectronicType, result, item as IAttachmentData);
                }
                else if (item is string)
                {
                    HandleUpdateSerializedObject(isNonElectronicType, result, item);
                }
            }

            return result;
        }

        /// <summary>
        /// Deserializes with the parser matching the flag; a string that fails to parse adds no
        /// result entry.
        /// </summary>
        private void HandleUpdateSerializedObject(bool isNonElectronicType, BrokerRequestResult res, object data)
        {
            if (isNonElectronicType)
            {
                if (NonElectronicAttachment.TryDeserialize(data as string, out INonElectornicData nonatt))
                {
                    PerformDbUpdate(isNonElectronicType, res, nonatt);
                }
            }
            else
            {

                if (EAttachmentData.TryDeserialize(data as string, out IAttachmentData electronicAttachmentRecord))
                {
                    PerformDbUpdate(false, res, electronicAttachmentRecord);
                }
            }
        }

        /// <summary>
        /// Requires a non-zero Id on the input and on the record built from it before Update is
        /// tried; either being 0 adds a Failure entry.
        /// </summary>
        private void PerformDbUpdate(bool isNonElectronicType, BrokerRequestResult res, IAttachmentData data)
        {
            ElectronicAttachmentRecord updateMe;
            if (data.Id != 0)
            {
                updateMe = new ElectronicAttachmentRecord(data.Id);
                // Only the note, type, orientation and acquire date, plus the three non-electronic
                // fields when the flag is set, are assigned; other record fields are not touched
                // here.
                updateMe.Note = data.Note;
                updateMe.X12Id = data.X12Id;
                updateMe.Orientation = data.Orientation;
                updateMe.AttachmentAcquireDate = data.AttachmentAcquireDate;
                if (isNonElectronicType)
                {
                    updateMe.NonElectronicTransCode = (data as INonElectornicData).NonElectronicTransCode;
                    updateMe.ControlNumber = (data as INonElectornicData).ControlNumber;
                    updateMe.Description = (data as INonElectornicData).Description;
                }

                if (updateMe.Id != 0 && updateMe.Update())
                {
                    res.AddResult(EBrokerRequestResult.Success, data, string.Format("Successfully updated attachment record: {0}", data.Id));
                    // After a successful update, a Delete and then an Add for the same data are
                    // issued through the broker.
                    _broker.Execute(ATTACHMENT_KEY, "Delete", new[] { data });
                    _broker.Execute(ATTACHMENT_KEY, "Add", new[] { data });
                }
                else
                {
                    log?.Error(string.Format("Failed to update attachment record: {0}", data.Id));
                    res.AddResult(EBrokerRequestResult.Failure, data, string.Format("Failed to update attachment record: {0}", data.Id));
                }
            }
            else
            {
                log?.Error(string.Format("Invalid Id for update {0}", data.Id));
                res.AddResult(EBrokerRequestResult.Failure, data, "Invalid Id for update");
            }
        }

        /// <summary>
        /// One connection supplies the server time stamped as CreateDate and carries every insert
        /// in the batch.
        /// </summary>
        private IBrokerRequestResult HandleAttachmentCreation(string operation, object[] items, bool isNonElectornic)
        {
            BrokerRequestResult retv = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            using (var conn = Rallato.Persist.Core.Manager.GetNewConnection() as Connection)
            {
                List<IAttachmentData> created = new List<IAttachmentData>();
                // Existing records are loaded once, before the loop, and the duplicate check below
                // compares each item only against this list.
                var existing = ElectronicAttachmentRecord.LoadAllForSourceAndId(_broker.EATarget, _broker.TargetId, null);
                var serverTime = conn.GetServerTime();
                foreach (var item in items)
                {
                    var addMe = CovertInputItemToAttachmentRecord(item, serverTime, isNonElectornic);
                    // An item is inserted only if it converted to a record and no stored record
                    // has the same AttachmentSource and AttachmentKey; otherwise it gets a Failure
                    // entry.
                    if (addMe != null && existing.FirstOrDefault(a => a.AttachmentSource == addMe.AttachmentSource && a.AttachmentKey == addMe.AttachmentKey) == null)
                    {
                        if (addMe.Insert(conn))
                        {
                            log?.Info(string.Format("HandleAttachmentCreation success {0}", addMe.Id));
                            retv.AddResult(EBrokerRequestResult.Success, addMe);
                            created.Add(addMe);
                            //We do not move NonElectronic attachments to the zip file
                            if (addMe.AttachmentSource != "BD11DFB7-F2C7-4AB0-B21F-6495315E055A")
                            {
                                object attached = GetDataForAttachmentFromProvider(addMe);
                                // A provider Image is added to the cached document directly; a
                                // string is treated as a file path and added only if that file
                                // exists.
                                if (attached is Image img)
                                {
                                    _loader.AddImageFileToDocument(addMe, img, GetMaxSize());
                                }
                                else if (attached is string str && File.Exists(str))
                                {
                                    _loader.AddImageFileToDocument(addMe, str, GetMaxSize());
                                }
                                else
                                {
                                    log?.Error("Unsupported request data found.");
                                }
                            }
                        }
                        else
                        {
                            // A failed insert is logged but adds no result entry for the item.
                            log?.Error(string.Format("Unable to insert attachment meta data into the DB. May already exists {0}", addMe.Id));
                        }
                    }
                    else
                    {
                        log?.Error(string.Format("HandleAttachmentCreation failed {0} {1}", addMe?.Id, item));
                        retv.AddResult(EBrokerRequestResult.Failure, item);
                    }
                }

                // Only the records actually inserted are handed to the broker under the same key
                // and operation; the array can be empty.
                _broker.Execute(ATTACHMENT_KEY, operation, created.ToArray());
            }
            return retv;
        }

        /// <summary>
        /// Each item is resolved to a stored record, by AttachmentSource and AttachmentKey when
        /// possible and otherwise by Id, then deleted; the successful deletions are handed to the
        /// broker under the incoming key and operation.
        /// </summary>
        private IBrokerRequestResult DeleteAttachment(string key, string operation, Object[] items)
        {
            BrokerRequestResult retv = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            try
            {
                if (items != null)
                {
                    List<IAttachmentData> deletedAttachments = new List<IAttachmentData>();
                    foreach (object item in items)
                    {
                        ElectronicAttachmentRecord attachment = null;
                        if (item is string str)
                        {
                            if (EAttachmentData.TryDeserialize(str, out IAttachmentData data))
                            {
                                // The source and key lookup is tried first; if it finds nothing, a
                                // record is built from the item's Id instead.
                                attachment = ElectronicAttachmentRecord.LoadByAttachmentSourceAndKey(data.AttachmentSource, data.AttachmentKey);
                                if (attachment == null)
                                {
                                    attachment = new ElectronicAttachmentRecord(data.Id);
                                }
                            }
                        }
                        else if (item is IAttachmentData attachmentItem)
                        {
                            attachment = ElectronicAttachmentRecord.LoadByAttachmentSourceAndKey(attachmentItem.AttachmentSource, attachmentItem.AttachmentKey);
                            if (attachment == null)
                            {
                                attachment = new ElectronicAttachmentRecord(attachmentItem.Id);
                            }
                        }
                        else if(items[0] is IAttachmentDisplayInfo)
                        {
                            attachment = new ElectronicAttachmentRecord((item as IAttachmentDisplayInfo).Id);
                        }

                        // An item that matched no branch leaves attachment null, which
                        // DeleteDbAttachment reports as a Failure.
                        DeleteDbAttachment(retv, deletedAttachments, item, attachment);
                    }
                    _broker.Execute(key, operation, deletedAttachments.ToArray());
                }
            }
            catch (Exception e)
            {
                // An exception ends the whole batch with one Failure entry carrying the message,
                // and the broker Execute call is skipped, even for items already deleted.
                log?.Error("There was an error deleting the attachment :", e);
                retv.AddResult(EBrokerRequestResult.Failure, null, e.Message);
            }


            return retv;
        }

        private void DeleteDbAttachment(BrokerRequestResult retv, List<IAttachmentData> deletedAttachments, object item, ElectronicAttachmentRecord attachment)
        {
            // Delete is only called for a non-null record with a non-zero Id; on success the item
            // is also removed from the cached document.
            if (attachment != null && attachment.Id != 0 && attachment.Delete())
            {
                deletedAttachments.Add(attachment);
                _loader.RemoveItemFromDocument(attachment);
                retv.AddResult(EBrokerRequestResult.Success, item);
            }
            else
            {
                log?.Error(string.Format("[E]DeleteDbAttachment failed {0}", attachment?.Id));
                retv.AddResult(EBrokerRequestResult.Failure, item);
            }
        }

        /// <summary>
        /// Returns null when the input is neither a string nor IAttachmentData, or when
        /// deserialization fails; an IAttachmentData object is used as it is, whatever the flag
        /// says.
        /// </summary>
        private ElectronicAttachmentRecord CovertInputItemToAttachmentRecord(object item, DateTime serverTime, bool isNonElectornic)
        {
            ElectronicAttachmentRecord retv = null;
            IAttachmentData data = null;
            if (item is string serdata)
            {
                if (isNonElectornic)
                {
                    if (NonElectronicAttachment.TryDeserialize(serdata, out INonElectornicData data1))
                    {
                        data = data1;
                    }
                }
                else
                {
                    EAttachmentData.TryDeserialize(serdata, out data);
                }
            }
            else if (item is IAttachmentData attachdata)
            {
                data = attachdata;
            }
            //convert it to ElectronicAttachmentRecord
            if (data != null)
            {
                retv = ConvertToEAttachRecord(serverTime, data);
            }

            if (retv == null)
            {
                log?.Error(string.Format("CovertInputItemToAttachmentRecord failed [{0}]", item));
            }
            return retv;
        }

        /// <summary>
        /// Builds a new, unsaved record stamped with the broker's target and TargetId and the given
        /// server time as CreateDate; a zero X12Id is replaced with 13, so X12Id=0 becomes 13 while
        /// X12Id=5 stays 5.
        /// </summary>
        protected ElectronicAttachmentRecord ConvertToEAttachRecord(DateTime serverTime, IAttachmentData data)
        {
            ElectronicAttachmentRecord retv = new ElectronicAttachmentRecord()
            {
                AttachmentAcquireDate = data.AttachmentAcquireDate,
                CreateDate = serverTime,
                Description = data.Description,
                EAttachTarget = _broker.EATarget,
                TargetId = _broker.TargetId,
                AttachmentSource = data.AttachmentSource,
                AttachmentKey = data.AttachmentKey,
                Note = data.Note,
                X12Id = (data.X12Id != 0) ? data.X12Id : (byte)13,
                Orientation = data.Orientation,
            };

            // Non-electronic data supplies its control number and transaction code; all other data
            // gets a NonElectronicTransCode of 0.
            if (data is INonElectornicData nea)
            {
                retv.ControlNumber = nea.ControlNumber;
                retv.NonElectronicTransCode = nea.NonElectronicTransCode;
            }
            else
            {
                retv.NonElectronicTransCode = 0;
            }
            return retv;
        }
    }
}
