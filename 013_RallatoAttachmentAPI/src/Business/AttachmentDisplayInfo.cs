/*
 * Declares delegate types for acting on a displayed attachment and for producing its thumbnail
 * image.
 */
using System.Drawing;

using Rallato.Common.Claims;

namespace Rallato.AttachmentAPI.Business
{
	public delegate void AttachmentOperation( IAttachmentDisplayInfo data );

	public delegate Image ThumbnailGetter( IAttachmentData rec, int maxSize );
}
