using Rallato.Common.Reports;

namespace RptSignatureImage
{
	/// <summary>
	/// This data holds the incoming data for this report
	/// </summary>
	internal class SigImageDataForGathering
	{
		/// <summary>
		/// Read-only holder for the document list and print settings, fixed at construction.
		/// </summary>
		private IDocSigImageList m_docSigImageList;
		private string						 m_printerSelected;
		private bool							 m_collate;
		/// <summary>
		/// Copies is a short, so the count is limited to 32767.
		/// </summary>
		private short							 m_copies;
		/// <summary>
		/// FromPage and ToPage are stored as given, with no range check against each other or the
		/// page count.
		/// </summary>
		private int								 m_fromPage;
		private int								 m_toPage;

		/// <summary>
		/// Sets up the report data....
		/// </summary>
		public SigImageDataForGathering(IDocSigImageList  docSigImageList, 
															      string printerSelected, 
															      bool	 collate, 
															      short	 copies, 
															      int	 fromPage, 
															      int	  toPage)
		{
			m_docSigImageList = docSigImageList;
			m_printerSelected = printerSelected;
			m_collate				  = collate;
			m_copies					= copies;
			m_fromPage				= fromPage;
			m_toPage					= toPage;
		}

		/// <summary>
		/// Holds the original document
		/// </summary>
		public IDocSigImageList DocSigImageList
		{
			get {return m_docSigImageList;}
		}

		/// <summary>
		/// this holds the printer name
		/// </summary>
		public string PrinterSelected
		{
			get {return m_printerSelected;}
		}

		/// <summary>
		/// describes the collate value
		/// </summary>
		public bool Collate
		{
			get{return m_collate;}
		}

		/// <summary>
		/// describes the Copies
		/// </summary>
		public short Copies
		{
			get{return m_copies;}
		}

		/// <summary>
		/// describes the  FromPage
		/// </summary>
		public int FromPage
		{
			get{return m_fromPage;}
		}

		/// <summary>
		/// describes the ToPage
		/// </summary>
		public int ToPage
		{
			get{return m_toPage;}
		}
	}
}
