/*
 * Document page that also holds a settable cached System.Drawing image.
 */
using System.Drawing;

namespace Rallato.Common.Documents
{
    public interface IDocumentImagePage : IDocumentPage
    {
        Image CachedImage { get; set; }
    }
}
