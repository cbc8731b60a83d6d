using System;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Interface to the arguments passed by the MPAX_PE_EXECUTE event.
	/// </summary>
	public class pe_args 
	{
		/// <summary>
		/// All fields default to null, and Index to 0, until the event sender fills them.
		/// </summary>
		public string PatEdFolder;		// the folder on the users desktop where the patient education
										// documents live
		public string URL;				// equal to the path to a document if opened from a category;
										// equal to the path to the category if opened from an article/group
		public string Name;				// name of the document or the category
		public string Group;			// the name of the group
		public int Index;				// index of the document within the group/category

		public pe_args()		//constructor
		{
		}
	}
}
