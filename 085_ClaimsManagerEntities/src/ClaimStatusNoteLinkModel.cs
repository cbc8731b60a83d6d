/*
 * Links a claim status and its date to a claim date under a link id. The last three properties can
 * be set only from within this assembly.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common;
using Rallato.Common.Claims;

namespace ClaimsManager.Entities
{
    public class ClaimStatusNoteLinkModel
    {
        #region EntitiesProps
        public EClaimSentStatus ClaimStatus { get; set; }

        public DateTime ClaimStatusDate { get; set; }

        public object EClaimSentStatus { get; internal set; }

        public DateTime ClaimDate { get; internal set; }

        public int LinkId { get; internal set; }
        #endregion
    }
}
