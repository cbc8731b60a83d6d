/*
 * Looks up display strings by ID in the assembly's RptTreatmentCase.StringResource resources
 * through one shared ResourceManager.
 */
using System.Resources;
using System.Reflection;
using System.Windows.Forms;






namespace RptTreatmentCase
{
	/// <summary>
	/// Looks up strings in the string resources.
	/// </summary>
	internal class StringManager
	{
		private static ResourceManager ResMgr = new ResourceManager( "RptTreatmentCase.StringResource", 
			 Assembly.GetExecutingAssembly()); 

		public static string GetString(string StringID)
		{
			string str;

			try
			{
				str = StringManager.ResMgr.GetString(StringID);
			}
			catch
			{
				// The ID with "not Found" appended directly, with no space, is shown and returned.
				str = StringID + "not Found";
				MessageBox.Show(str);
			}

			return str;
		}
	}
}
