/*
 * Gives read access to an IDocument held by the implementer.
 */
namespace Rallato.Common.Documents
{
    public interface IExposesDocument
    {
        IDocument Document { get; }
    }
}
