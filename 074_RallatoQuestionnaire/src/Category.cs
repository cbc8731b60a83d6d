/*
 * Category wraps a stored category record with a byte ID and a description. It can be built either
 * as an unsaved placeholder or from a record that already exists.
 */
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire
{
	public class Category
	{
		#region Fields
		private byte _CategoryID;
		private string _CategoryDesc;
		private DefQuestCatRecord _CategoryRecord;
		#endregion

		#region Properties
		public byte ID
		{
			get { return _CategoryID; }
			set { _CategoryID = value; }
		}

		public string Description
		{
			get { return _CategoryDesc; }
			set { _CategoryDesc = value; }
		}

		public DefQuestCatRecord Record
		{
			get { return _CategoryRecord; }
			set { _CategoryRecord = value; }
		}
		#endregion

		#region Constructors
		public Category()
		{
			Description = "New Category";
			ID = 0;
			Record = new DefQuestCatRecord();
		}

		/// <summary>
		/// The ID and description are copied from the record, and the record itself is kept so
		/// later renames and deletes go through this same object.
		/// </summary>
		public Category(DefQuestCatRecord catRec)
		{
			ID = catRec.DefId;
			Description = catRec.Description;
			Record = catRec;
		}
		#endregion
	}
}
