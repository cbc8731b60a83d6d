// The presenter's own item kinds and event signatures, which its files use and no part defines.
namespace Rallato.Controls.Presenter
{
	/// <summary>What a player item shows. show.xml stores the names (ToString/Enum.Parse).</summary>
	public enum EPlayerItemType
	{
		WelcomePage,
		Charting,
		ChartArch,
		ChartArch3,
		InsuranceBenefits,
		InformedConsent,
		CaseDetail,
		Topic,
		IndTopic,
		SnapShot,
		Image
	}

	/// <summary>Where a player item was added from.</summary>
	public enum EPlayerItemOrigin
	{
		Undefined,
		HELP_TOPIC,
		PatEducation,
		CaseOutline,
		SnapShot,
		Image
	}

	/// <summary>
	/// The case outline's group images (PresenterCaseOutline.resx: Image0..Image9, then the informed
	/// consent image, in RallatoImageList's name order). Show mode parses an item type's name into
	/// this enum, so the names that differ from the menus' (ChartArch, ChartArch3, CaseDetail,
	/// SnapShot, WelcomePage) are here with the same images.
	/// </summary>
	public enum EPlayerItemImageIndex
	{
		WelcomePage = 0,
		Charting = 1,
		Chart = 2,
		ChartArch = 2,
		Chart3D = 3,
		ChartArch3 = 3,
		InsuranceBenefits = 4,
		CaseDetails = 5,
		CaseDetail = 5,
		Image = 6,
		SnapShot = 7,
		Topic = 8,
		IndTopic = 9,
		InformedConsent = 10
	}

	/// <summary>The case outline's fixed screens, as AddToPlayerItems takes them.</summary>
	public enum EScreenPlayerItems
	{
		PatientChartButtonChartView,
		PatientChartButtonArchView,
		PatientChartButtonModelView,
		IformedConsentButton,
		InsuranceBenefitsMenuItem,
		CaseDetailsMenuItem
	}

	public delegate void RemoveItem(pe_args info);

	public delegate void ItemDoubleClicked(patientedu instance, pe_args info);

	public delegate void SelectPatientClicked(CasePresentationControl instance, pe_args info);
}
