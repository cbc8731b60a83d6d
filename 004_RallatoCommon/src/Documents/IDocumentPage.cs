/*
 * One document page: a settable orientation and an untyped page data object.
 */
namespace Rallato.Common.Documents
{
    public interface IDocumentPage
    {
        EImageOrientation Orientation { get; set; }

        object PageData { get; set; }
    }
}
