/*
 * Wraps a document-center attachment for the selection form. It exposes the document's category,
 * date, description and id for display and holds whether the user includes it. InitialInclude
 * keeps the starting value of IncludeAttachment, so callers can tell which items changed. The
 * preview properties name a viewer control class and assembly for the previewer to load.
 */
using System;
using System.Reflection;
using Rallato.Common;
using Rallato.Common.WelvavelControl;
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
	public class DCSelectAttachmentDocument : IWelvavelPreviewable, IExposesDocument
	{
		private readonly DCDocumentAttachment _dcattachment;

		public DCSelectAttachmentDocument(DCDocumentAttachment dcattachment, int key, bool includeAttachment)
		{
			_dcattachment = dcattachment;
			IncludeAttachment = includeAttachment;
			InitialInclude = includeAttachment;
			Key = key;
		}

		internal int Key { get; private set; }

		public bool IncludeAttachment { get; set; }

		public bool InitialInclude { get; private set; }

		public string Category => _dcattachment.Document.Category.Name;

		public DateTime CreatedDate => _dcattachment.Document.ReferenceDate;

		public string Description => _dcattachment.Document.Description;

		public int DocumentId => _dcattachment.Document.DocumentId;

		public IDocument Document => _dcattachment.Document;

		public string FullyQualifiedControlClassName => "Rallato.Document.Viewer.DocumentViewControl";

		public string AssemblyName => "Document.Viewer.dll";

		/// <summary>
		/// This is the location of the assembly running this code, not a path built from
		/// AssemblyName.
		/// </summary>
		public string AssemblyPath => Assembly.GetExecutingAssembly().Location;
	}
}
