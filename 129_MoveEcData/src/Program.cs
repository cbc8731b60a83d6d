/*
 * Migrates logon data out of the eClaims callserv.ini into the database and the options store, but
 * only when callserv.ini exists and eTrans.log was written within 31 days. Each INI key is read
 * with a sentinel default, so a missing key can be told apart from a real value. Once a key's
 * value is read, null is written to that key in the INI. A user ID and password become a type 1
 * user record only when both were present and no type 1 record exists yet, while the password
 * reminder and default FTP server go to the eTransLogon options section.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace MoveEcData
{
	internal class Program
	{
		/// <summary>
		/// Default returned by GetIniString for an absent key; any value read that equals it counts
		/// as not found.
		/// </summary>
		private static string NoOption = "THERE IS NO OPTION";

		[STAThread]
		private static void Main()
		{
			/*
			 *	look at callserv.ini for a userid and password.
			 */
			string MyCallServ = RegFuncs.GetEClaimsPath() + @"callserv.ini";

			// Both flags must be set before credentials move, so a lone user ID or password has
			// null written to its key but is not stored.
			bool foundUserid = false;
			bool foundPassword = false;

			if (File.Exists(MyCallServ)
				&& LogFileModifiedWithinAMonth())
			{
				/*
				 *	only migrate if we find the callserv with a recently used eTrans.log
				 */
					
				LegacyFuncs.InitRallato32WithoutUIStartup();

				string userid = RegFuncs.GetIniString("Logon", "UserID", NoOption, MyCallServ);
				string password = RegFuncs.GetIniString("Logon", "Password", NoOption, MyCallServ);

				if (userid.CompareTo(NoOption) != 0
					&& userid.Length > 0)
				{
					RegFuncs.WriteIniString("Logon", "UserID", null, MyCallServ);
					foundUserid = true;
				}

				if (password.CompareTo(NoOption) != 0
					&& password.Length > 0)
				{
					RegFuncs.WriteIniString("Logon", "Password", null, MyCallServ);
					foundPassword = true;
				}

				if (foundPassword &&
					foundUserid)
				{
					/*
					 *	move any userids and passwords to esUserInfo table
					 */
					
					if (esUserInfoRecord.LoadUserInfoByType(null, (short)1).Count == 0)
					{
						esUserInfoRecord Rec = new esUserInfoRecord();

						Rec.UserName = userid;
						Rec.Password = password;
						Rec.UserType = (short)1;
						Rec.Insert();
					}
				}

				/*
				 *	delete password reminders and move url to options
				 */
				string passwordReminder = RegFuncs.GetIniString("General", "PasswordReminder", NoOption, MyCallServ);
				
				if (passwordReminder.Length > 0
					&& passwordReminder.CompareTo(NoOption) != 0)
				{
					RegFuncs.WriteIniString("General", "PasswordReminder", null, MyCallServ);

					
					// The option is set only when no value is stored yet, so an existing reminder
					// is kept.
					if (new OptionsRecord("eTransLogon", "PasswordReminder").Optionsection == null)
					{
						OptionsRecord.SetOptionsValue("eTransLogon", "PasswordReminder", passwordReminder);
					}
				}				
				/*
				 *	move the default ftp server to options; servers that start with "ezgateway" always replace the option
				 */
				string ftpServer = RegFuncs.GetIniString("FTPSERVER", "DefaultServer", NoOption, MyCallServ);

				if (ftpServer.Length > 0
					&& ftpServer.CompareTo(NoOption) != 0)
				{
					RegFuncs.WriteIniString("FTPSERVER", "DefaultServer", null, MyCallServ);

					// Case-insensitive prefix match; such a server overwrites any stored option
					// and the method returns at once.
					if (ftpServer.StartsWith("ezgateway", true, null) == true)
					{
						OptionsRecord.SetOptionsValue("eTransLogon", "DefaultFTPServer", ftpServer);
						return;
					}
					if (new OptionsRecord("eTransLogon", "DefaultFTPServer").Optionsection == null)
					{
						OptionsRecord.SetOptionsValue("eTransLogon", "DefaultFTPServer", ftpServer);
					}
				}				
			}
		}

		private static bool LogFileModifiedWithinAMonth()
		{
			/*
			 *	simple security check, make sure eTrans.log was modified in the last 31 days
			 */
			bool retVal = false;

			string MyEClaimsPath = RegFuncs.GetEClaimsPath();
			string fileName    = @"eTrans.log";
			try
			{
				if (File.Exists(MyEClaimsPath + fileName) == true)
				{
					DateTime logFileTime = File.GetLastWriteTime(MyEClaimsPath + fileName);

					// Today is midnight, so a log written 31 days ago at 10:00 gives 30.58 days
					// and passes, while one written 32 days ago at 10:00 gives 31.58 and fails.
					TimeSpan ts = DateTime.Today.Subtract(logFileTime);
                    if (ts.TotalDays <= 31)
                    {
                        retVal = true;
                    }
                }
            }
            catch (Exception ex)
			{
				// Any file error is printed and the check returns false, so no migration happens.
				Console.WriteLine(ex.Message);
			}
			return retVal;
		}
	}
}
