using System;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>The practice's WebSync account: the user and password of the web resource row "-PR-".</summary>
	public static class UserFuncs
	{
		/// <summary>True when the practice has both a user id and a password for its web account.</summary>
		public static bool GetUserInfo(out string a_username, out string a_password)
		{
			a_username = null;
			a_password = null;
			try
			{
				WebRscRecord pr = new WebRscRecord("-PR-");
				a_username = pr.UserId;
				a_password = pr.Password;
			}
			catch (Exception ex)
			{
				WebSyncLogging.LogWebSync("Unable to read the web account: " + ex.Message, false);
				return false;
			}
			return !string.IsNullOrEmpty(a_username) && !string.IsNullOrEmpty(a_password);
		}
	}
}
