using System.Drawing;
using Rallato.Common.TxPresenter;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep.Misc;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>The case detail pane's settings: the other fee schedule its columns show.</summary>
	public partial class PaneBSettings
	{
		/// <summary>The other fee schedule (0: none).</summary>
		public int FeeScheduleId { get; set; }

		public string FeeScheduleName { get; set; } = string.Empty;
	}

	/// <summary>
	/// The Treatment Planner's defaults for new cases (options section TxPlanner: DEFCASEEXPDATEINDEX,
	/// DEFCASENOTEID), the case icons and the keeping of a default case.
	/// </summary>
	public static partial class TxCaseHelper
	{
		private static bool _optionsRead;
		private static EFutureDateRange _currentFdr;
		private static int _defaultCaseTemplateRecordId;
		private static TxTemplateNameRecord _defaultCaseTemplate;

		public static PaneBSettings PaneBSettingOptions { get; } = new PaneBSettings();

		/// <summary>The outline that new case presentations use; null until one is chosen this session.</summary>
		public static string DefaultCasePresentationOutline { get; set; }

		/// <summary>When the estimates of a new case expire.</summary>
		public static EFutureDateRange CurrentFDR
		{
			get { ReadOptions(); return _currentFdr; }
			set { ReadOptions(); _currentFdr = value; }
		}

		/// <summary>The note template of new cases (0: none).</summary>
		public static int DefaultCaseTemplateRecordID
		{
			get { ReadOptions(); return _defaultCaseTemplateRecordId; }
			set { ReadOptions(); _defaultCaseTemplateRecordId = value; }
		}

		public static TxTemplateNameRecord DefaultCaseTemplate
		{
			get
			{
				ReadOptions();
				if (_defaultCaseTemplate == null && _defaultCaseTemplateRecordId != 0)
					_defaultCaseTemplate = new TxTemplateNameRecord((byte)_defaultCaseTemplateRecordId);
				return _defaultCaseTemplate;
			}
			set { _defaultCaseTemplate = value; }
		}

		private static void ReadOptions()
		{
			if (_optionsRead)
				return;
			_optionsRead = true;
			_currentFdr = (EFutureDateRange)OptionsRecord.GetOptionsValue("TxPlanner", "DEFCASEEXPDATEINDEX", (int)EFutureDateRange.OneYearFromCurrentDate);
			_defaultCaseTemplateRecordId = OptionsRecord.GetOptionsValue("TxPlanner", "DEFCASENOTEID", 0);
		}

		/// <summary>The case's icon (32x32, or 16x16 small); a blank placeholder.</summary>
		public static Image GetIconForCase(ECasePriority priority, ECaseStatus status, bool small)
		{
			int size = small ? 16 : 32;
			return new Bitmap(size, size);
		}

		/// <summary>
		/// The default case holds the procedures of no other case; once it takes a status of its own
		/// it becomes a case like the others, and the patient gets a new, empty default case.
		/// </summary>
		public static void CreateNewDefaultIfNeeded(TxCase txCase, ECaseStatus newStatus)
		{
			if (txCase == null || !txCase.IsDefaultCase || newStatus == ECaseStatus.Undefined || newStatus == ECaseStatus.Created)
				return;
			TxCaseRecord current = txCase.TxCaseRecord;
			current.IsDefault = false;
			current.Update();
			TxCaseRecord fresh = new TxCaseRecord();
			fresh.PatientId = current.PatientId;
			fresh.Description = "Default Case";
			fresh.IsDefault = true;
			fresh.Status = ECaseStatus.Created;
			fresh.CreateDate = System.DateTime.Now;
			fresh.Insert();
		}
	}
}
