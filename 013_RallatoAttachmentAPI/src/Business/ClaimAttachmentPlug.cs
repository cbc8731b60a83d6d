/*
 * Plug for regular claim targets that loads the broker's claim at construction and answers
 * attachment-requirement and attachment-type queries for it. It also copies or moves the claim's
 * attachment records to another claim. Each record is reinserted under the destination claim, with
 * its X12 type id remapped from the source claim's insurance type to the destination's. Stored
 * documents are then moved or copied through the loader only when every insert succeeded.
 */
using Rallato.Common.Broker;
using Rallato.PORep.Claims;
using Rallato.POAssist;
using System.Collections.Generic;
using Rallato.PORep.Production;
using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.AttachmentAPI.Controllers;
using Rallato.Common.Claims;
using Rallato.POAssist.DTOObjects;
using Brivino.Logging;




namespace Rallato.AttachmentAPI.Business
{
    public class ClaimAttachmentPlug: AttachmentBasePlug
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(ClaimAttachmentPlug));
        /// <summary>
        /// Subscription key for the requirement query registered in the constructor.
        /// </summary>
        internal const string REQ_CLAIM_ATTACH = "RequiredClaimAttach";
        internal const string Electronic_Types = "ElectronicTypes";

        /// <summary>
        /// Loaded once from the broker's TargetId; its insurance type and claim id are used by the
        /// type list, remapping and target data.
        /// </summary>
        private readonly Claim _baseClaim;

        public ClaimAttachmentPlug(AttachmentBroker broker) : base(broker)
        {
            _baseClaim = new POAssist.Claim(_broker.TargetId);

            _broker.RegisterNewSubscription(REQ_CLAIM_ATTACH, "Query", GetClaimAttachRequirements);
            _broker.RegisterNewSubscription(Electronic_Types, "Query", GetElectronicAttachmentTypes);
        }

        public bool MoveClaimAttachments(int newClaimId)
        {
            // Each record is changed in place: retargeted, Id set to 0 so Insert creates a new
            // row, and KeyValueChanged cleared.
            List<ElectronicAttachmentRecord> attachments = GetAttachmentRecords().Select(x =>
            {
                x.TargetId = newClaimId;
                x.Id = 0;
                x.KeyValueChanged = false;
                return x;
            }).ToList();

            var ret = UpdateAttachments(newClaimId, attachments);
            if (ret)
            {
                // Documents follow only when UpdateAttachments returned true.
                _loader.MoveDocument(_broker.TargetId, newClaimId);
            }
            return ret;
        }


        public bool CopyClaimAttachments(int destClaimId)
        {
            List<ElectronicAttachmentRecord> attachments = GetAttachmentRecords().Select(x =>
            {
                x.TargetId = destClaimId;
                x.Id = 0;
                x.KeyValueChanged = false;
                return x;
            }).ToList();

            var ret = UpdateAttachments(destClaimId, attachments);
            if (ret)
            {
                // Same flow as a move, but the loader copies the documents instead.
                _loader.CopyDocument(_broker.TargetId, destClaimId);
            }
            return ret;
        }

        /// <summary>
        /// The destination claim is read on the same connection to get its insurance type. Any
        /// exception during a load, remap or insert is logged and returns false, which makes the
        /// caller skip the document step.
        /// </summary>
        private bool UpdateAttachments(int destClaimId, List<ElectronicAttachmentRecord> attachments)
        {
            try
            {                 
                using (Connection connection = Rallato.Persist.Core.Manager.GetNewConnection())
                {
                    ClaimRecord claimRecord = new ClaimRecord(destClaimId, connection);

                    foreach (ElectronicAttachmentRecord attachment in attachments)
                    {
                        RemapX12DefId(attachment, _baseClaim.InsType, claimRecord.InsType);
                        attachment.Insert(connection);
                    }
                }
            }
            catch (Exception)
            {
                log?.Error("Unable to create one or more attachment records");
                return false;
            }

            return true;
        }

        private void RemapX12DefId(ElectronicAttachmentRecord attachment, EClaimInsType sourceInsType, EClaimInsType destInsType)
        {
            ElectronicAttachmentTypeRecord attType = ElectronicAttachmentTypeRecord.LoadById((short)attachment.X12Id);
            // The type record computes the equivalent id for the destination insurance type from
            // the source one.
            attachment.X12Id = attType.GetRemappedId(sourceInsType, destInsType);
        }

        private IBrokerRequestResult GetClaimAttachRequirements(string key, string operation, object[] items)
        {
            // Starts from the enum default and gets a success entry only for Claim targets; other
            // targets get a result with no entries.
            BrokerRequestResult ret = new BrokerRequestResult(default(EBrokerRequestResult));
            if (_broker.EATarget == ElectronicAttachmentTarget.Claim)
            {
                IRequiredAttachmentController controller = Controllers.RequiredAttachmentController.Factory.Make();
                ret.AddResult(EBrokerRequestResult.Success, controller.GetRequirementStringForClaim(_broker.TargetId));
            }
            return ret;
        }

        public IDictionary<string, List<string>> GetClaimPayorRequirements(int claimId)
        {
            return Controllers.RequiredAttachmentController.Factory.Make().GetClaimRequirementDictionary(claimId);
        }

        private BrokerRequestResult GetElectronicAttachmentTypes(string arg1, string arg2, object[] arg3)
        {
            BrokerRequestResult ret = new BrokerRequestResult(EBrokerRequestResult.Success);

            ret.AddResult(EBrokerRequestResult.Success, GetElectronicAttachmentTypes());

            return ret;
        }

        public IElectronicAttachmentType[] GetElectronicAttachmentTypes()
        {
            // Dental insurance types get the dental type list, and every other type gets the
            // medical list.
            return _baseClaim.InsType.IsDental() ? 
                ElectronicAttachmentTypeRecord.LoadAllDental().ToArray() : 
                ElectronicAttachmentTypeRecord.LoadAllMedical().ToArray();
        }

        protected override AttachmentTargetDataDTO GetTargetDTOData()
        {
            // Combines the loaded claim with its payer requirement dictionary, keyed by procedure
            // code.
            return new AttachmentTargetDataDTO(_baseClaim, GetClaimPayorRequirements(_baseClaim.ClaimID));
        }
    }
}
