namespace Rallato.BridaTo.BraroTix.IdentServices
{
	/// <summary>The iDent online services as WebSync and the imports call them.</summary>
	public interface IIdentServices
	{
		string checkAvailableUpdates(string a_username, string a_password, string a_software, string a_version);
		string downloadPatientRequestAccountInformation(string a_username, string a_password);
		string downloadPaymentInformation(string a_username, string a_password);
		string downloadUpdatedPatientInformation(string a_username, string a_password);
		EVerifyAccountStatus verifyAccount(string a_username, string a_password, out string a_errorString);
		string getCorrespondenceStatus(string a_username, string a_password);
		bool setCorrespondenceStatus(string a_username, string a_password, string a_xmlSet);
		string downloadApptConfirmation(string a_username, string a_password);
		byte[] downloadQuestionnaireResponseSets(string a_username, string a_password);
		bool uploadQuestionnaires(string a_username, string a_password, byte[] a_array);
	}
}
