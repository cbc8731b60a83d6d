/*
 * Returns localized strings by key from the assembly's embedded StringResource resources, through
 * one shared ResourceManager.
 */
namespace Rallato.RptArchitect
{
	/// <summary>
	/// Summary description for StringManager.
	/// </summary>
	internal sealed class StringManager
	{
		private static System.Resources.ResourceManager resMgr  = 
			new System.Resources.ResourceManager("Rallato.RptArchitect.StringResource", 
			System.Reflection.Assembly.GetExecutingAssembly());

		public static string GetString(string StringID) 
		{
			return resMgr.GetString(StringID);
		}
	}
}
