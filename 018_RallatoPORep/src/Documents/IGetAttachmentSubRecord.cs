
namespace Rallato.PORep.Documents
{
    /// <summary>
    /// Forces implenting class (Usually a POServer or client) implement a method that returns an empty attachment record.
    /// This is because the serializer doesn't know how to create an instance of an Abstract Class
    /// </summary>
    public interface IGetAttachmentSubRecord
    {
        /// <summary>
        /// Implementers hand back a concrete record so a serializer never has to instantiate the
        /// abstract attachment type itself.
        /// </summary>
        DocAttachmentRecord GetAttachmentSubRecord();
    }
}
