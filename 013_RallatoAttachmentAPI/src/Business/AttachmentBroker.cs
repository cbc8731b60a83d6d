/*
 * Tracks one attachment target, a claim or a VALDETIA claim with its id, and routes broker
 * requests between that target's plugs and the installed attachment provider components. The
 * constructor registers the provider query, stores the target and then builds the plugs, which
 * read the target back from the broker. Provider components are loaded once into a static list
 * shared by every broker. The first broker to query them binds them to itself, and each later
 * broker rebinds them on its own first query. Image fetches, auto-creation, export and deletion
 * are sent as "Attachment" requests through MakeRequest, and auto-attach flags are kept in the
 * processing options and the options table.
 */
using Rallato.Common.Broker;
using Rallato.Persist.Common;
using Rallato.PORep.Claims;
using Rallato.PORep.Misc;
using Rallato.PORep.Partners;
using Rallato.Shared.Forms.Pacifiers;
using Rallato.PORep.Ledger;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rallato.Common.Claims;
using Brivino.Logging;
using Rallato.Common.PartnerComponents;
using Rallato.Persist.Core;
using Rallato.AttachmentAPI.Controllers;
using Rallato.Common;

namespace Rallato.AttachmentAPI.Business
{
    /// <summary>
    /// Routes requests between the attachment plugs and the installed provider components for one
    /// target (claim or VALDETIA claim) and id.
    /// </summary>
    public class AttachmentBroker : StandardBroker 
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(AttachmentBroker));
        
        public int TargetId { get; private set; }
        public ElectronicAttachmentTarget EATarget { get; private set; }
        private List<object> AttachmentPlugs { get; set; }
        public bool AllowAutoAttachment { get; private set; }


        public AttachmentBroker(ElectronicAttachmentTarget eTarget, int targetId)
        {
            // Set so that, if another broker already filled the shared provider cache, this
            // broker's first call to GetAttachmentSources rebinds every cached provider to this
            // instance.
            _rehookBroker = true;

            // Broker requests for "AttachmentProviders"/"Query" are answered by the private
            // overload, which wraps the target-filtered provider list.
            RegisterNewSubscription("AttachmentProviders", "Query", GetAttachmentSources);
            TargetId = targetId;
            EATarget = eTarget;
            // Auto-attachment is allowed only in the USA business rule region, and DoAutoCreate
            // does nothing otherwise.
            AllowAutoAttachment = BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA;
            // Must run after TargetId and EATarget are set, because the plug constructors read
            // them, for example ClaimAttachmentPlug loads its claim from TargetId.
            LoadPlugs();
        }


        /// <summary>
        /// Option key for the per-provider auto-attach flag; the provider GUID is passed with it as
        /// the second part of the lookup.
        /// </summary>
        const string AUTOATTACHSOURCEEANBLEDKEY = "AutoAttachmentSourceEnabled";
        private const string VALDETIA_ATTACHMENT_SOURCE_PROVIDER_GUID = "BD11DFB7-F2C7-4AB0-B21F-6495315E055A";
        /// <summary>
        /// Static, so all broker instances share one provider list; it is filled only while it is
        /// empty.
        /// </summary>
        private static List<IAttachmentProvider> _attachmentProviders = new List<IAttachmentProvider>();
        private bool _rehookBroker;

        #region public methods

        /// <summary>
        /// Loads every stored attachment record for this target and id, using the caller's
        /// connection if one is given, and builds one upload entry per record, so no records gives
        /// an empty list.
        /// </summary>
        public List<UploadAttachmentData> GetAttachmentDataForUpload(IConnection connection = null)
        {
            List<UploadAttachmentData> ret = new List<UploadAttachmentData>();
            List<ElectronicAttachmentRecord> attachments = ElectronicAttachmentRecord.LoadAllForSourceAndId(EATarget, TargetId, connection);
            foreach (var attachment in attachments)
            {
                // FileName joins record id and key, e.g. id 12 with key "abc" gives "12_abc".
                var image = new UploadAttachmentData()
                {
                    AttachmentType = GetAttachmentType(attachment),
                    IsElectronic = GetIsElectronic(attachment),
                    NonElectronicTransmissonCode = attachment.NonElectronicTransCode,
                    AttachmentKey = attachment.AttachmentKey,
                    ControlNumber = attachment.ControlNumber,
                    Orientation = attachment.Orientation,
                    Note = attachment.Note,
                    FileName = $"{attachment.Id}_{attachment.AttachmentKey}",
                };
                // Images are requested only for electronic attachments. VALDETIA-sourced ones go out
                // with the non-electronic transmission code and no image.
                image.ElectronicImage = image.IsElectronic ? GetAttachmentImage(attachment) : null;
                ret.Add(image);
            }
            return ret;
        }

        private bool GetIsElectronic(ElectronicAttachmentRecord attachment)
        {
            // An attachment counts as electronic exactly when its source is not the VALDETIA provider
            // GUID. The comparison is case-sensitive.
            return string.Compare(attachment.AttachmentSource, VALDETIA_ATTACHMENT_SOURCE_PROVIDER_GUID) != 0;
        }

        private IElectronicAttachmentType GetAttachmentType(ElectronicAttachmentRecord attachment)
        {
            return ElectronicAttachmentTypeRecord.LoadById((short)attachment.X12Id);
        }

        /// <summary>
        /// The patient and procedure plugs are added for every target; only the third plug depends
        /// on the target kind.
        /// </summary>
        private void LoadPlugs()
        {
            AttachmentPlugs = new List<object>();

            AttachmentPlugs.Add(new PatientInfoPlug(this));
            AttachmentPlugs.Add(new ProcedureInfoPlug(this));

            switch (EATarget)
            {
                case ElectronicAttachmentTarget.Claim:
                    AttachmentPlugs.Add(new ClaimAttachmentPlug(this));
                    break;
                case ElectronicAttachmentTarget.VALDETIA_Claim:
                    AttachmentPlugs.Add(new VALDETIA_AttachmentPlug(this));
                    break;
                default:
                    // An unknown target is only logged, and the broker keeps just the two common
                    // plugs.
                    log?.Error($"Invalid Plug type[{EATarget},{TargetId}] may not be loaded.");
                    break;
            }
        }

        /// <summary>
        /// Both flags come from a fresh options object; the out value is the required-attachments
        /// flag and the return value is the auto-attach flag.
        /// </summary>
        internal bool IsAutoAttachmentEnabled(out bool requirementsEnabled)
        {
            LedgerDirectProcessingOptions options = new LedgerDirectProcessingOptions();
            requirementsEnabled = options.RequiredClaimAttachmentEnabled;
            return options.AutoClaimAttachmentEnabled;
        }

        /// <summary>
        /// Update is called only when the stored value actually differs from the requested state.
        /// </summary>
        internal void SetAutoAttachmentEnabled(bool state)
        {
            LedgerDirectProcessingOptions options = new LedgerDirectProcessingOptions();
            if(options.AutoClaimAttachmentEnabled != state)
            {
                options.AutoClaimAttachmentEnabled = state;
                options.Update();
            }
        }

        /// <summary>
        /// A missing value defaults to "True", and text that does not parse gives false. For
        /// example, stored "False" gives false, nothing stored gives true, and "yes" gives false. A
        /// null provider is looked up with a null GUID.
        /// </summary>
        internal bool GetAttachmentSourceAutoAttachEnabled(IAttachmentProvider guy)
        {
            bool.TryParse(OptionsRecord.GetOptionsValue(AUTOATTACHSOURCEEANBLEDKEY, guy?.GUID, true.ToString()), out bool result);
            return result;
        }

        internal bool SetAttachmentSourceAutoAttachEnabled(IAttachmentProvider guy, bool value)
        {
            // The provider must not be null, since its GUID is read directly; the flag is stored
            // as bool text such as "True".
            return OptionsRecord.SetOptionsValue(AUTOATTACHSOURCEEANBLEDKEY, guy.GUID, value.ToString());
        }

        internal Image GetAttachmentImage(IAttachmentData attachmentData)
        {
            // The first result's Data is cast to Image; a failed request or null results is logged
            // and yields null.
            IBrokerRequestResult result = MakeRequest(this,"Attachment", "GetData", new object[] { attachmentData });
            if(result.Success && result.Results != null)
            {
                return (Image)result.Results[0].Data;
            }

            log?.Error($"Did not get attachment image for TargetId {TargetId}");
            return null;
        }

        /// <summary>
        /// The first call on an empty cache loads it. Otherwise, the first call on this broker
        /// rebinds the cached providers to it once.
        /// </summary>
        public IBasicPartnerId[] GetAttachmentSources()
        {
            if (_attachmentProviders.Count == 0)
            {
                LoadAttachmentProviders();
            }
            else
            {
                if (_rehookBroker)
                {
                    foreach (IAttachmentProvider provider in _attachmentProviders)
                    {
                        try
                        {
                            provider.SetBroker(this);
                        }
                        catch (Exception ex)
                        {
                            // A provider that fails to rebind is logged and skipped, and the rest
                            // are still rebound.
                            log?.Error("[E]Unable to rehook broker " + provider.Title + " :", ex);
                        }
                    }

                    _rehookBroker = false;
                }

            }
            // The shared cache holds every provider. The VALDETIA provider is offered only for
            // regular claim targets.
            return _attachmentProviders.Where(x => EATarget == ElectronicAttachmentTarget.Claim || x.GUID != VALDETIA_ATTACHMENT_SOURCE_PROVIDER_GUID).ToArray();
        }

        /// <summary>
        /// Subscription handler; its arguments are unused and it always reports success with the
        /// filtered provider array.
        /// </summary>
        private BrokerRequestResult GetAttachmentSources(string key, string operation, object[] items)
        {
            BrokerRequestResult ret = new BrokerRequestResult(EBrokerRequestResult.Success);

            ret.AddResult(EBrokerRequestResult.Success, GetAttachmentSources());

            return ret;
        }

        private void LoadAttachmentProviders()
        {
            // Cleared because every provider created here is bound to this instance directly.
            _rehookBroker = false;
            List<AttachmentProviderRecord> sources = PartnerComponentBaseRecord.GetComponentList<AttachmentProviderRecord>(string.Empty, EPartnerComponentType.Interface_AttachmentProvider, true);
            foreach (AttachmentProviderRecord partner in sources)
            {
                // Every provider is cached, since the list is shared by all targets. The VALDETIA
                // provider is filtered per target when sources are returned.
                try
                {
                    // A component that fails to instantiate is logged; one whose instance is not
                    // an IAttachmentProvider is skipped without a log.
                    if (partner.Instantiate())
                    {
                        IAttachmentProvider provider = partner.Instance as IAttachmentProvider;
                        if (provider != null)
                        {
                            _attachmentProviders.Add(provider);
                            provider.SetBroker(this);
                        }
                    }
                    else
                    {
                        log?.Error("Unable to instantiate the attachment provider " + partner.Title);
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one component is logged and loading continues with the
                    // next.
                    log?.Error("There was an issue hooking the broker to a component " + partner.Title + " :", ex);
                }
            }
        }

        /// <summary>
        /// Searches the whole cache, including the VALDETIA provider whatever the target, and
        /// returns null when no GUID matches or the cache has not been loaded yet.
        /// </summary>
        internal IAttachmentProvider GetAttachmentSource(string attachmentSource)
        {
            return _attachmentProviders.Find(x => x.GUID == attachmentSource);
        }

        public void LaunchProviderForm(IAttachmentProvider provider)
        {
            if (provider != null)
            {
                // Always requests the image format; a null provider is ignored.
                provider.LaunchSelectForm(ESupportedAttachmentFormat.Image);
            }
        }

        internal string GetX12Description(IAttachmentData data)
        {

            return ElectronicAttachmentTypeRecord.LoadById((short)data.X12Id).Description;
        }

        internal string GetSourceName(IAttachmentData data)
        {
            // Uses the target-filtered list, so a VALDETIA source on a VALDETIA claim target
            // yields an empty name; otherwise the first matching title is used.
            var sources = GetAttachmentSources().Where(x => x.GUID == data.AttachmentSource).ToList();
            if (sources.Count > 0)
            {
                return sources[0].Title;
            }
            return string.Empty;
        }

        public void DoAutoCreate()
        {
            if (AllowAutoAttachment)
            {
                // The using block disposes the pacifier even if the request throws, though End is
                // then skipped.
                using (GenericPacifier pacifier = new GenericPacifier("Automatically Acquiring Attachments",
                        "Please wait, this process may take a moment."))
                {
                    pacifier.Start();

                    MakeRequest(this, "Attachment", "AutoCreate", null);

                    pacifier.End();
                }
            }
        }

        public void ExportAttachmentFiles(string directory)
        {
            // The directory is the single request item, and the broker result is ignored.
            MakeRequest(this, "Attachment", "Export", new object[] { directory });
        }

        public bool DeleteAttachmentsForTarget()
        {
            // Reports only the broker's success flag for the delete request.
            var result = MakeRequest(this,"Attachment", "DeleteAll", null);
            return result.Success;
        }

        #endregion
    }
}
