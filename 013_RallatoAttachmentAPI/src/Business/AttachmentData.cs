using Rallato.Common.Documents;
using Rallato.Common.Helpers;
using Rallato.Common.Claims;
using System;
using System.Xml.Serialization;
using System.Drawing;
using Brivino.Logging;

namespace Rallato.AttachmentAPI.Business
{
	/// <summary>
	/// Data transference object for an attachment
	/// </summary>
	[XmlRoot("Attachment")]
	public class EAttachmentData : IAttachmentData
	{
        private static readonly ILog log = Logging.MakeLogger(typeof(EAttachmentData));
        /// <summary>
        /// Gets or sets the unique attachment key.
        /// '[RALLATO3/attachment_id]'
        /// </summary>
        /// <value>The attachment key.</value>
        public string AttachmentKey { get; set; }

		///<summary>
		/// Attachment File source.
		///</summary>
		public string AttachmentSource {get;set;}

		/// <summary>
		/// Gets or sets the entity id.
		/// For electronic Image this would be the GUID For images.
		/// For Non-electornic wItem this would be ID.
		/// </summary>
		/// <value>The attachment unique target identifier.</value>
		public int TargetId { get;set;}

		/// <summary>
		/// Gets or sets the entity id.
		/// For electronic Image this would be the GUD for images.
		/// For none-electronic wItem this would be the reference ID.
		/// </summary>
		/// <value>The entity unique identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the X12 identifier.
		/// </summary>
		/// <value>The X12 identifier.</value>
		public byte X12Id { get; set; }

		/// <summary>
		/// Gets or sets the description that is used in X12 Summary.
		/// </summary>
		/// <value>The X12 description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the when the attachment was created.
		/// </summary>
		/// <value>The creation date.</value>
		[XmlIgnore]
		public DateTime CreateDate { get; set; }

		/// <summary>
		/// Gets or sets when the attachment was acquired.
		/// </summary>
		/// <value>The acquire date.</value>
		public DateTime AttachmentAcquireDate { get; set; }

        /// <summary>
        /// Gets or sets the claim note, a general comment field.
        /// Not to be confused with docs notes.
        /// </summary>
        /// <value>The note.</value>
        public string Note { get; set; }

		/// <summary>
		/// The way the image should be printed
		/// </summary>
		public EImageOrientation Orientation { get; set; }

		/// <summary>
		/// Dynamically search-casts into a single type of save-able image.
		/// </summary>
		/// <param name="item">The string representation of the data to construct out of</param>
		/// <param name="data">An out parameter that will be populated if the deserialization is successful.</param>
		/// <returns>Whether or not the method successfully deserialized this string into one of our object models.</returns>
		internal static bool TryDeserialize(string item, out IAttachmentData data)
		{
			// The out value must be assigned before the try so a thrown exception still leaves it
			// null.
			data = null;
			try
			{
				// XML is tried before JSON for the base type.
				data = XMLisfier.FromXML<EAttachmentData>(item);
				if (data == null)
					data = JsonHelper.FromString<EAttachmentData>(item);
				// True only when one of the two formats produced an object.
				return !(data == null);
			}
			catch (Exception ex)
			{
                log?.Error("Failed to deserialize attachment item:",ex);
			}
			return false;
		}
	}

	/// <summary>
	/// An inheritor of the attachment object that will be used for non-electronic
	/// </summary>
	public class NonElectronicAttachment : EAttachmentData, INonElectornicData
	{
        private static readonly ILog log = Logging.MakeLogger(typeof(NonElectronicAttachment));
        /// <summary>
        /// How the attachment will be transmitted
        /// </summary>
        public ENonElectronicTransmissonCode NonElectronicTransCode { get; set; }

		/// <summary>
		/// The Control number the carrier sent back to us.
		/// </summary>
		public string ControlNumber { get; set; }

		/// <summary>
		/// Dynamically search-casts into a single type of save-able image.
		/// </summary>
		/// <param name="item">The string representation of the data to construct out of</param>
		/// <param name="data">An out parameter that will be populated if the deserialization is successful.</param>
		/// <returns>Whether or not the method successfully deserialized this string into one of our object models.</returns>
		internal static bool TryDeserialize(string item, out INonElectornicData data)
		{
			// Unlike the base type, JSON is tried before XML here.
			data = null;
			try
			{
				// Any parse exception is logged and reported as false, not rethrown.
				data = JsonHelper.FromString<NonElectronicAttachment>(item);
				if (data == null)
					data = XMLisfier.FromXML<NonElectronicAttachment>(item);
				return !(data == null);
			}
			catch (Exception ex)
			{
                log?.Error("Failed to deserialize attachment item:", ex);
			}
			return false;
		}
	}

	/// <summary>
	/// A Collection of information the shell needs to
	/// </summary>
	public class UploadAttachmentData
	{
		/// <summary>
		/// The type of attachment
		/// </summary>
		public IElectronicAttachmentType AttachmentType { get; set; }

		/// <summary>
		/// Is this attachment electronic or non-electronic
		/// </summary>
		public bool IsElectronic { get; set; }

		/// <summary>
		/// If it is a non-image type of attachment, how will we be getting it traveled?
		/// </summary>
		public ENonElectronicTransmissonCode NonElectronicTransmissonCode { get; set; }

		/// <summary>
		/// The unique Attachment key, if it is an update
		/// </summary>
		public string AttachmentKey { get; set; }

		/// <summary>
		/// The control number for mail attachments
		/// </summary>
		public string ControlNumber { get; set; }

		/// <summary>
		/// The way the caller wishes to print the image.
		/// </summary>
		public EImageOrientation Orientation { get; set; }

		/// <summary>
		/// A musing from the user about the document.
		/// </summary>
		public string Note { get; set; }

		/// <summary>
		/// The image we have to upload, if it is an image.
		/// </summary>
		public Image ElectronicImage { get; set; }

		/// <summary>
		/// The file we have to upload if it is not an image
		/// </summary>
		public string FileName { get; set; }
	}
}
