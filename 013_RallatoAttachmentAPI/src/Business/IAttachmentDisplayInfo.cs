/*
 * Read-only display data for one attachment: dates, descriptions, identifiers, a note flag, the
 * underlying record, and a thumbnail limited by a maximum size.
 */
using System;
using System.Drawing;

using Rallato.Common.Claims;

namespace Rallato.AttachmentAPI.Business
{
	public interface IAttachmentDisplayInfo
	{
		DateTime CreateDate { get; }

		string Description { get; }

		string SourceName { get; }

		string X12Description { get; }

		string NEANumber { get; }

		bool HasNote { get; }

		int Id { get; }

		IAttachmentData RawData { get; }

		Image GetDisplayThumbnail( int maxSize );
	}
}
