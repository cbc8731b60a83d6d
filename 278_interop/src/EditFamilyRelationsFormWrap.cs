/*
 * Provides an entry point for the family relations form that returns 0 for any parent and patient
 * id.
 */
using System.Windows.Forms;

	public class EditFamilyRelationsFormWrap
	{
		public int ShowEditFamilyRelationsForm(IWin32Window parent, int patId)
        {
			return 0;
        }
	}
