/*
 * Wraps an attachment broker for the attachment management form: it queries the broker for
 * attachments, sources, sizes and settings, and turns the results into display objects with lazy
 * thumbnails. The constructor subscribes to "Attachment" notifications, so later adds and deletes
 * from the broker update a local cache and raise OnAdded or OnDeleted. GetAttachments fills that
 * cache, and the add and delete callbacks work on it. Each notification also raises
 * PropertyChanged for AttachmentForeColor, which turns red when the cache is empty or unset. The
 * bound form is exposed to other broker parties through a registered "ManageAttachmentsForm" query
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.AttachmentAPI.Controllers;
using Rallato.AttachmentAPI.UI;
using System.ComponentModel;
using Rallato.Imaging;
using Brivino.Logging;

namespace Rallato.AttachmentAPI.Business
{
    public class ManageAttachmentViewModel : INotifyPropertyChanged
    {
        public IAttachmentProvider ActiveAttachmentProvider { get; set; }

        public Form BoundForm { get; set; }

        public bool ShowExportButton
        {
            // Read from application settings on every get, defaulting to false when the
            // "Attachments"/"ShowExport" entry is absent.
            get { return Rallato.Shared.Nondb.RegFuncs.GetAppSettingsBool("Attachments", "ShowExport", false); }
        }

        public bool EnableClaimControls
        {
            get { return _broker.EATarget == ElectronicAttachmentTarget.Claim; }
        }

        public ManageAttachmentViewModel(AttachmentBroker broker)
        {
            _broker = broker;
            // Both registrations happen once per instance; the callbacks then run whenever the
            // broker notifies or is queried, even before GetAttachments has filled the cache.
            _broker.SubscribeToNotify("Attachment", SubscriptionCallback);
            _broker.RegisterNewSubscription("ManageAttachmentsForm", "Query", SubscriptionRequestHandler);
        }

        internal bool GetSourceEnabledFlag(IAttachmentProvider guy)
        {
            return _broker.GetAttachmentSourceAutoAttachEnabled(guy);
        }

        internal bool SetSourceEnabledFlag(IAttachmentProvider guy, bool value)
        {
            return _broker.SetAttachmentSourceAutoAttachEnabled(guy, value);
        }

        internal bool IsAutoAttachmentEnabled(out bool requirementsEnabled)
        {
            return _broker.IsAutoAttachmentEnabled(out requirementsEnabled);
        }

        internal void SetAutoAttachmentEnabled(bool state)
        {
            _broker.SetAutoAttachmentEnabled(state);
        }

        internal Image GetImageForAttachment(IAttachmentData attachmentData)
        {
            return _broker.GetAttachmentImage(attachmentData);
        }

        internal void LaunchAutoAttachSettingsForm(IAttachmentProvider source)
        {
            // The request is routed by the source's GUID. Only a missing handler is reported to
            // the user; any other result is ignored.
            var result = _broker.MakeRequest(this, "Settings", source.GUID);
            if (result.Results[0].Result == EBrokerRequestResult.RequestHandlerNotFound)
            {
                log?.Error("This attachment source doesn't support auto attachment setup");
                MessageBox.Show("This attachment source doesn't support auto attachment setup", "Manage Attachment Sources");
            }
        }

        private IBrokerRequestResult SubscriptionRequestHandler(string key, string operation, object[] items)
        {
            // Any key or operation other than the form query gets this Undefined result with no
            // entries added.
            var result = new BrokerRequestResult(EBrokerRequestResult.Undefined);

            if (key == "ManageAttachmentsForm" && operation == "Query")
            {
                result.AddResult(EBrokerRequestResult.Success, BoundForm);
            }

            return result;
        }

        private bool SubscriptionCallback(string key, string operation, object[] items)
        {
            if (operation == "Add")
            {
                ProcessAddCallBack(items);
            }

            if (operation == "Delete")
            {
                ProcessDeleteCallback(items);
            }

            // Raised for every notification, including operations other than Add and Delete, so a
            // bound control re-reads the fore color after each change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AttachmentForeColor"));
            return true;
        }

        private void ProcessDeleteCallback(object[] items)
        {
            // Deletions touch the cache only when something is attached to OnDeleted. The event is
            // raised only for an item whose Id is found in the cache, so nothing is raised while
            // the cache is null.
            if (OnDeleted != null && items != null)
            {
                foreach (IAttachmentData item in items)
                {
                    if (_cachedAttachments != null)
                    {
                        var result = _cachedAttachments.Where(x => x.Id == item.Id).ToList();
                        if (result.Count > 0)
                        {
                            // If several cached entries share the Id, only the first one is
                            // removed.
                            var itemToRemove = result[0];
                            _cachedAttachments.Remove(itemToRemove);
                            OnDeleted(itemToRemove);
                        }
                    }
                }
            }
        }

        private void ProcessAddCallBack(object[] items)
        {
            // Unlike delete, OnAdded is raised even when the cache is still null; the wrapper is
            // then simply not kept.
            if (OnAdded != null && items != null)
            {
                foreach (IAttachmentData item in items)
                {
                    var wrapper = new DisplayAttachment(item, _broker.GetSourceName(item),
                        _broker.GetX12Description(item), GetThumbnailForDisplay);
                    if (_cachedAttachments != null)
                        _cachedAttachments.Add(wrapper);
                    OnAdded(wrapper);
                }
            }
        }

        /// <summary>
        /// Used as the thumbnail callback of DisplayAttachment, with maxSize bounding both width
        /// and height. The broker image is disposed when the using block exits, so the result is
        /// whatever the resize call returns. Null comes back when the broker has no image or any
        /// step throws.
        /// </summary>
        private Image GetThumbnailForDisplay(IAttachmentData rec, int maxSize)
        {
            try
            {
                using (var image = GetImageForAttachment(rec))
                {
                    if (image != null)
                    {
                        return ImageFilters.ResizeImageMaintainAspectRatio(image, maxSize, maxSize);
                    }
                }
            }
            catch(Exception ex)
            {
                log?.Error("Unable to get thumbnail to render. ", ex);
            }
            return null;
        }

        internal bool ShouldPreventClose()
        {
            // Returns true only when the size query succeeds, its first result's Data is a boxed
            // double above 15,000,000, and the user answers Yes. For example, 16,000,000 prompts
            // the user, while 14,000,000 or a failed query returns false with no prompt.
            var result = _broker.MakeRequest(this, "Attachment", "GetSize");
            if ((result.Success && (double)result.Results[0].Data > MAX_CLAIM_ATTACHMENT_SIZE_IN_BYTES))
            {
                log?.Debug($"The file size of the claim attachments exceeds 15 MB. ID:{_broker.TargetId}");
                if (MessageBox.Show($"The file size of the claim attachments exceeds 15 MB.{Environment.NewLine}{Environment.NewLine}Do you want to review the attachments now?", "Claim Attachments", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return true;
                }
            }
            return false;
        }

        public IAttachmentProvider[] GetAttachmentSources()
        {
            var result = _broker.MakeRequest(this, "AttachmentProviders", "Query");
            if (result.Success)
            {
                // A successful result is assumed to carry the provider array in its first entry. A
                // failed query yields an empty array rather than null.
                return (IAttachmentProvider[])result.Results[0].Data;
            }
            log?.Debug("No attachment source providers where found.");
            return new IAttachmentProvider[0];
        }

        public IAttachmentDisplayInfo[] GetAttachments()
        {
            var result = _broker.MakeRequest(this, "Attachment", "Query");
            if (result.Success)
            {
                // Each successful query replaces the cache. A failed query leaves the previous
                // cache in place, and the method returns that cache, or an empty array if there
                // has never been one.
                _cachedAttachments = new List<IAttachmentDisplayInfo>();
                // The broker may answer with XML strings, which are deserialized into
                // ElectronicAttachmentRecord objects, or with IAttachmentData objects that are
                // wrapped directly. Any other payload leaves the new cache empty.
                var records = result.Results[0].Data as string[];
                if (records != null)
                {
                    foreach (var record in records)
                    {
                        var attData = XMLisfier.FromXML<Rallato.PORep.Claims.ElectronicAttachmentRecord>(record);
                        _cachedAttachments.Add(new DisplayAttachment(attData, _broker.GetSourceName(attData),
                            _broker.GetX12Description(attData), GetThumbnailForDisplay));
                    }
                }
                else if (result.Results[0].Data is IAttachmentData[] attachments)
                {
                    foreach (var attachment in attachments)
                    {
                        _cachedAttachments.Add(new DisplayAttachment(attachment, _broker.GetSourceName(attachment),
                            _broker.GetX12Description(attachment), GetThumbnailForDisplay));
                    }
                }
            }
            else
            {
                log?.Error("Unable to query attachments.");
            }
            return _cachedAttachments?.ToArray() ?? new IAttachmentDisplayInfo[0];
        }

        public void SubmitLaunchRequest()
        {
            try
            {
                _broker.LaunchProviderForm(ActiveAttachmentProvider);
            }
            catch(Exception ex)
            {
                log?.Error("Unable to launch attachment provider form.", ex);
                var iEx = ex.InnerException;
                // Logs at most five nested inner exceptions beyond the top-level one, stopping
                // early at the first null.
                for(int i = 0; i < 5; i++)
                {
                    if (iEx == null)
                        break;
                    log?.Error("Unable to launch attachment provider form innerexception. ", iEx);
                    iEx = iEx.InnerException;
                }
                MessageBox.Show("Unable to successfully utilize the selection form for this provider.");
            }
        }

        private string reqClaimAttachText;
        public string ReqClaimAttachText
        {
            get
            {
                // A null field means the text has not been fetched yet, so the request repeats on
                // each get until it returns a string; after that the text is kept for the life of
                // the view model.
                if (this.reqClaimAttachText == null)
                {
                    IBrokerRequestResult requestResult = this._broker.MakeRequest(
                        (object)this,
                        "RequiredClaimAttach",
                        "Query");
                    if (requestResult != null && requestResult.Success && requestResult.Results[0].Data is string)
                        this.reqClaimAttachText = requestResult.Results[0].Data as string;
                }
                return this.reqClaimAttachText;
            }
        }

        public Color AttachmentForeColor
        {
            get
            {
                // Red signals that no attachments are cached, which covers both an empty list and
                // GetAttachments never having succeeded.
                if (this._cachedAttachments != null && this._cachedAttachments.Count > 0)
                    return SystemColors.WindowText;
                else
                    return Color.Red;
            }
        }

        public bool AllowAutoAttachments => _broker.AllowAutoAttachment;

        public void SubmitSettingsRequest()
        {
            RequiredAttachmentController.Factory.Make().ManageRequirements();
        }

        public void SubmitRemoveAttachmentRequest(IAttachmentDisplayInfo item)
        {
            // Only sends the delete request. The cache and OnDeleted are updated later, through
            // the broker's "Delete" notification to SubscriptionCallback.
            _broker.MakeRequest(this, "Attachment", "Delete", item.RawData);
        }

        public void SubmitAttachmentInfoRequest(IAttachmentDisplayInfo item)
        {
            // Only ElectronicAttachmentRecord items open a form; other raw data types and a null
            // item do nothing.
            if (item?.RawData is PORep.Claims.ElectronicAttachmentRecord rec)
            {
                // Any transmission code other than Undefined marks the record as non-electronic,
                // so it opens the non-electronic editor instead of the info form.
                if (rec.NonElectronicTransCode != ENonElectronicTransmissonCode.Undefined)
                {
                    NonElectronicAttachmentForm.LaunchEdit(_broker, (INonElectornicData)item.RawData);
                }
                else
                {
                    AttachmentInfoForm.Launch(_broker, item.RawData);
                }
            }
        }

        internal void ExportAttachments(string selectedPath)
        {
            _broker.ExportAttachmentFiles(selectedPath);
        }

        internal void LaunchManageSourcesForm()
        {
            ManageAttachmentSourcesForm.Launch(this);
        }

        internal void DoAutoCreate()
        {
            try
            {
                _broker.DoAutoCreate();
            }
            catch (Exception ex)
            {
                // Failures are only logged; no message is shown to the user.
                log?.Error("Unable to complete AutoAcquire.", ex);
            }
        }

        private const double MAX_CLAIM_ATTACHMENT_SIZE_IN_BYTES = 15000000;
        private static readonly ILog log = Logging.MakeLogger(typeof(ManageAttachmentViewModel));
        private readonly AttachmentBroker _broker;
        /// <summary>
        /// Null until the first successful GetAttachments; shared by the add and delete callbacks
        /// and by AttachmentForeColor.
        /// </summary>
        private List<IAttachmentDisplayInfo> _cachedAttachments;
        public event AttachmentOperation OnDeleted;
        public event AttachmentOperation OnAdded;
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
