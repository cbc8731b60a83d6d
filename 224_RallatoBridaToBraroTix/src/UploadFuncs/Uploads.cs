namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	// The patient, correspondence and claim-tracking uploads are done by the practice's WebSync upload
	// engine, which is not in the tree (the referral upload, beside them, calls the native bridato
	// library). These classes keep WebSync's steps and report that the upload cannot be made here.

	public delegate void PatUploadProgressHandler(int a_numerator, int a_denominator);

	public delegate void ClaimUploadProgressHandler(int a_numerator, int a_denominator);

	public class PatientUpload
	{
		public event PatUploadProgressHandler ProgressCallback;

		public string ErrorString { get; private set; }
		public int NumberPatientsUploaded { get; private set; }

		public bool Upload()
		{
			ErrorString = "The patient upload engine is not installed.";
			return false;
		}
	}

	public class ClaimUpload
	{
		public event ClaimUploadProgressHandler ProgressCallback;

		public string ErrorString { get; private set; }
		public int NumberClaimsUploaded { get; private set; }

		public bool Upload()
		{
			ErrorString = "The claim tracking upload engine is not installed.";
			return false;
		}
	}

	public class CorrUpload
	{
		public string ErrorString { get; private set; }
		public int NumberEmailCorrs { get; private set; }
		public int NumberTMCorrs { get; private set; }

		public bool Upload(bool a_runMissedWebSyncs, bool a_mobileDataOnly, bool a_launchECentral)
		{
			ErrorString = "The correspondence upload engine is not installed.";
			return false;
		}
	}
}
