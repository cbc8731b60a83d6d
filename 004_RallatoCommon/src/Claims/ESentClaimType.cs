namespace Rallato.Common.Claims
{
    /// <summary>
    /// Unknown is 0 and the rest count up from 1, so append new kinds at the end.
    /// </summary>
    public enum ESentClaimType:byte//5025
    {
        Unknown=0,
        ClaimStatus,
        AttachmentStatus,
        PayerReferenceNumber,
        DataServicesId,
        NeaReferenceNumber,
        // Read with the extra IDs by 073's ClaimNotesDAO (no part stores it yet).
        PatientAccountId,
    }
}
