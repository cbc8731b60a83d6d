/*
 * Runs the required claim attachment import and returns its result cast to an int.
 */
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;

public class ReqClaimAttachWrap
    {
        public int ImportRequiredClaimAttachments()
        {
            return (int)ReqClaimAttachLegacyHelper.ImportRequiredClaimAttachmentInfo();
        }
    }
