/*
 * Looks up strings in the ReportBase.StringResource resources of this assembly. If the lookup
 * throws, it logs the error to the console and returns the ID with "not Found" appended, with no
 * space between them.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Rallato.ReportBase
{
	public class StringManager
		{
		private static ResourceManager ResMgr = new ResourceManager( "ReportBase.StringResource",Assembly.GetExecutingAssembly() );
		public static string GetString(string StringID)
		{
			try
			{
				string s = ResMgr.GetString(StringID);
				return s;
			}
			catch( Exception e )
			{
				System.Console.WriteLine("Error getting aa string from the string manager : "+e.Message);
				return StringID+"not Found";
			}
		}
		}
}
