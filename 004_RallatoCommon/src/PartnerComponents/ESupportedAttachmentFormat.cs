using System;

namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// Attachment formats the broker asks a provider for; a PNG attachment is an image, so the
	/// broker's PNG request reaches the providers that test for Image.
	/// </summary>
	[Flags]
	public enum ESupportedAttachmentFormat
	{
		Image = 1,
	}
}
