/*
 * Int outcome of sending attachments: success, partial success, failure, or nothing to send; zero
 * is undefined.
 */
namespace Rallato.Common.Documents
{
    public enum EAttachReturnType : int
    {
        keUndefinedEAttachReturn = 0,
        keEAttachSuccessfull = 1,
        keEAttachPartialSuccuss = 2,
        keEAttachFailure = 3,
        keEAttachNoAttachments = 4
    }
}
