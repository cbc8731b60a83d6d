using System;

using Rallato.BridaTo.BraroTix.IdentBetaServices;

namespace Rallato.BridaTo.BraroTix.IdentServices
{
	/// <summary>
	/// Manage communications with IdentServices.
	/// </summary>
	public class IdentServices : IDisposable, IIdentServices
	{
		/// <summary>
		/// activeBox is only ever set to Live or Beta, once in the constructor, so the default
		/// branch of each call does nothing and the call returns its starting value.
		/// </summary>
		private enum Box { QA, Dev, Beta, Live }

		private bool disposed = false;
		
		/// <summary>
		/// Exactly one of these proxies is created, the one that matches activeBox. The other stays
		/// null.
		/// </summary>
		private services2Service m_BetaServices = null;
		private Rallato.BridaTo.BraroTix.IdentLiveServices.services2Service m_LiveServices = null;

		private Box activeBox;

		/// <summary>
		/// Constructor for IdentServices class
		/// </summary>
		public IdentServices()
		{
			string ep = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Ident", "IdentWebServiceURL", "Live");

			// The OR adds TLS 1.2 to the protocols already enabled rather than replacing them. The
			// setting applies to the whole process and has to be in place before the first service
			// call.
			System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;

			// Matching ignores case because of ToUpper. Any value other than live or beta is taken
			// as a URL for the beta proxy.
			switch (ep.ToUpper())
			{
				case "LIVE":
					activeBox = Box.Live;
					m_LiveServices = new Rallato.BridaTo.BraroTix.IdentLiveServices.services2Service();
					break;
				case "BETA":
					activeBox = Box.Beta;
					m_BetaServices = new services2Service();
					break;
				default:
					activeBox = Box.Beta;
					m_BetaServices = new services2Service();
					// The beta proxy is reused with only its Url replaced, so the custom endpoint
					// must offer the same operations as the beta service.
					m_BetaServices.Url = ep; // custom web service URL from the app settings
					break;
			}
		}

		/// <summary>
		/// Check Ident Services for available software updates.
		/// </summary>
		/// <param name="a_username">The user's current username.</param>
		/// <param name="a_password">The user's current password.</param>
		/// <param name="a_software">The current software.</param>
		/// <param name="a_version">The current version.</param>
		/// <returns></returns>
		public string checkAvailableUpdates(string a_username, string a_password, string a_software, string a_version)
		{
			// When a call throws, the exception message is returned in place of the service reply.
			// The result may therefore be error text rather than data, and the other string
			// downloads behave the same way.
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.checkAvailableUpdates(a_username, a_password, a_software, a_version);
						break;
					case Box.Live:
						ret = m_LiveServices.checkAvailableUpdates(a_username, a_password, a_software, a_version);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Download patient requested account information.
		/// </summary>
		/// <param name="a_username">The user's current username.</param>
		/// <param name="a_password">The user's current password.</param>
		/// <returns></returns>
		public string downloadPatientRequestAccountInformation(string a_username, string a_password)
		{
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.downloadPatientRequestedAccountInformation(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.downloadPatientRequestedAccountInformation(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Download patient payment information.
		/// </summary>
		/// <param name="a_username">The user's current username.</param>
		/// <param name="a_password">The user's current password.</param>
		/// <returns></returns>
		public string downloadPaymentInformation(string a_username, string a_password)
		{
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.downloadPaymentInformation(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.downloadPaymentInformation(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Download updated patient information.
		/// </summary>
		/// <param name="a_username">The user's current username.</param>
		/// <param name="a_password">The user's current password.</param>
		/// <returns></returns>
		public string downloadUpdatedPatientInformation(string a_username, string a_password)
		{
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.downloadUpdatedPatientInformation(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.downloadUpdatedPatientInformation(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Verifies the user's Ident account exist and the credentials supplied are accepted.
		/// </summary>
		/// <param name="a_username">The user's username.</param>
		/// <param name="a_password">The user's password.</param>
		/// <param name="a_errorString">Any error returned from the web service.</param>
		/// <returns>An enumerated value of EVerifyAccountStatus.</returns>
		public EVerifyAccountStatus verifyAccount(string a_username, string a_password, out string a_errorString)
		{
			// Undefined and PracticeSetupNeeded are never returned here. The result is always
			// AccountValid, BadPasswordOrUserId, or ConnectionProblem.
			EVerifyAccountStatus ret = EVerifyAccountStatus.Undefined;
			try
			{
				bool azz = false;

				switch (activeBox)
				{
					case Box.Beta:
						azz = m_BetaServices.verifyAccount(a_username, a_password);
						break;
					case Box.Live:
						azz = m_LiveServices.verifyAccount(a_username, a_password);
						break;
					default:
						break;
				}

				// A false reply is reported as a bad username or password, whatever reason the
				// service had.
				if (!azz)
				{
					ret = EVerifyAccountStatus.BadPasswordOrUserId;
					a_errorString = "Invalid username or password.";
				}
				else
				{
					ret = EVerifyAccountStatus.AccountValid;
					a_errorString = "Success";
				}
			}
			catch (Exception ex)
			{
				// Any exception, not only a network error, is reported as ConnectionProblem along
				// with its message.
				ret = EVerifyAccountStatus.ConnectionProblem;
				a_errorString = ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Retrieves the correspondence enabled status for the WebSync client.
		/// </summary>
		/// <param name="a_username">The user's username.</param>
		/// <param name="a_password">The user's password.</param>
		/// <returns></returns>
		public string getCorrespondenceStatus(string a_username, string a_password)
		{
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						// The service reply is passed back as is, without parsing.
						ret = m_BetaServices.getCommTypesEnabledStatus(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.getCommTypesEnabledStatus(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;
		}

		/// <summary>
		/// Sets the correspondence enabled status for the WebSync client.
		/// </summary>
		/// <param name="a_username">The user's username.</param>
		/// <param name="a_password">The user's password.</param>
		/// <returns></returns>
		public bool setCorrespondenceStatus(string a_username, string a_password, string a_xmlSet)
		{
			// A thrown call and a refused update both come back as false, so the caller cannot
			// tell them apart.
			bool retVal = false;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						retVal = m_BetaServices.setCommTypesEnabledStatus(a_username, a_password, a_xmlSet);
						break;
					case Box.Live:
						retVal = m_LiveServices.setCommTypesEnabledStatus(a_username, a_password, a_xmlSet);
						break;
					default:
						break;
				}
			}
			catch
			{
				return retVal;
			}

			return retVal;
		}

		public string downloadApptConfirmation(string a_username, string a_password)
        {
			string ret = string.Empty;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.getConfirmedAppointments(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.getConfirmedAppointments(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return ret;

		}

        public byte[] downloadQuestionnaireResponseSets(string a_username, string a_password)
        {
			// A thrown call returns null, so callers must check for null before using the array.
			byte[] ret = null;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.downloadQuestionnaireResponseSets(a_username, a_password);
						break;
					case Box.Live:
						ret = m_LiveServices.downloadQuestionnaireResponseSets(a_username, a_password);
						break;
					default:
						break;
				}
			}
			catch (Exception)
			{
				return ret;
			}

			return ret;
		}

		public bool uploadQuestionnaires(string a_username, string a_password, byte[] a_array)
		{
			// Any exception gives false; otherwise the service's own result is returned.
			bool ret = true;
			try
			{
				switch (activeBox)
				{
					case Box.Beta:
						ret = m_BetaServices.uploadQuestionnaires(a_username, a_password, a_array);
						break;
					case Box.Live:
						ret = m_LiveServices.uploadQuestionnaires(a_username, a_password, a_array);
						break;
					default:
						break;
				}
			}
			catch (Exception)
			{
				return false;
			}

			return ret;
		}

		#region IDisposable Members



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Free managed objects
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// The flag makes a second Dispose call leave the proxies alone. Dispose(false) only
			// sets the flag and touches no other managed object.
			if ( this.disposed == false)
			{
				if (disposing)
				{
					if (m_LiveServices != null) m_LiveServices.Dispose();
					if (m_BetaServices != null) m_BetaServices.Dispose();
				}
			}
			disposed = true;
		}

		#endregion
	}
}

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Enumerated return values from verifying an account with Ident.
	/// </summary>
	public enum EVerifyAccountStatus : byte
	{
		/// <summary>
		/// Stored as a byte and counted up from 0, so PracticeSetupNeeded is 1 and
		/// ConnectionProblem is 4. Inserting a member renumbers every member after it.
		/// </summary>
		Undefined = 0,
		PracticeSetupNeeded,
		AccountValid,
		BadPasswordOrUserId,
		ConnectionProblem
	}
}
