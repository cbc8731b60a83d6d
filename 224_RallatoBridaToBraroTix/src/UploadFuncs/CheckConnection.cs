namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	/// <summary>
	/// Verifies the practice's web account with iDent before a WebSync: the user and password are the
	/// practice's web resource row; without them the practice setup is needed.
	/// </summary>
	public class CheckConnection
	{
		private string m_errorString = string.Empty;

		public string ErrorString
		{
			get { return m_errorString; }
		}

		public EVerifyAccountStatus ValidUser(IdentServices.IdentServices a_identService, out string a_username, out string a_password)
		{
			if (!UserFuncs.GetUserInfo(out a_username, out a_password))
			{
				m_errorString = "Unable to find Username and/or Password";
				return EVerifyAccountStatus.PracticeSetupNeeded;
			}
			WebSyncLogging.LogWebSync("Calling account verification web service", false);
			return a_identService.verifyAccount(a_username, a_password, out m_errorString);
		}
	}
}
