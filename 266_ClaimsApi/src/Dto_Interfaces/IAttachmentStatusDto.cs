/*
 * Declares an attachment's status, date, detail, file name and id, each held as a string.
 */
namespace ClaimsApi.Dto_Interfaces
{
    public interface IAttachmentStatusDto
    {
        string AttachmentStatus { get; set; }
        string AttachmentStatusDate { get; set; }
        string AttachmentStatusDetail { get; set; }

        string FileName { get; set; }

        string AttachmentId { get; set; }
    }
}
