using System.Windows.Forms;
using InsEstimator;
using Rallato.Common.Insurance;
using Rallato.Controls.Presenter;
using Rallato.ElectronicConsent;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.SettingsEngine.Themes;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>
	/// Insurance/case amounts: each procedure of the selected case with its fee, the primary and
	/// secondary insurance estimates and the patient's portion, and their totals.
	/// </summary>
	public class TxInsuranceCoverage : UserControl, ITxExplorerBarSubControl
	{
		private readonly ListView _list = new ListView();
		private PatientProgress _progress;
		private TxCase _case;

		public TxInsuranceCoverage(PatientProgress progress)
		{
			_progress = progress;
			_list.Dock = DockStyle.Fill;
			_list.View = View.Details;
			_list.FullRowSelect = true;
			foreach (string column in new[] { "Procedure", "Fee", "Primary Est.", "Secondary Est.", "Patient Portion" })
				_list.Columns.Add(column, 90);
			Controls.Add(_list);
		}

		public void SetCase(TxCase txCase)
		{
			_case = txCase;
			DataRefresh();
		}

		public void SetPatient(Patient pat)
		{
			_progress = pat == null ? null : pat.Progress;
		}

		public void DataRefresh()
		{
			_list.Items.Clear();
			if (_case == null || _progress == null)
				return;
			IInsuranceEstimator estimator = new EstimateHelper(_progress.PatientId, _case.CaseId, 0);
			decimal fee = 0, primary = 0, secondary = 0, patient = 0;
			foreach (IProgressItemContainer item in _case.FilteredProcedures)
			{
				ProcedureContainer proc = (ProcedureContainer)item;
				ProcedureEstData data = estimator.GetProcedureEstData(proc.ProcedureId);
				decimal pri = data.GetInsuranceEstimate(EInsurancePosition.Primary);
				decimal sec = data.GetInsuranceEstimate(EInsurancePosition.Secondary);
				decimal pat = data.PatPortion;
				Add(proc.AdaCode, proc.Amount, pri, sec, pat);
				fee += proc.Amount; primary += pri; secondary += sec; patient += pat;
			}
			Add("Total", fee, primary, secondary, patient);
		}

		private void Add(string text, params decimal[] amounts)
		{
			ListViewItem row = new ListViewItem(text);
			foreach (decimal amount in amounts)
				row.SubItems.Add(amount.ToString("C"));
			_list.Items.Add(row);
		}
	}

	/// <summary>Supporting information: the signed treatment consents of the selected case.</summary>
	public class TxSupportingInfo : UserControl, ITxExplorerBarSubControl
	{
		private TxCase _case;

		public TxSupportingInfo()
		{
			EConsentControl = new ESelectConsentUserControl();
			EConsentControl.Dock = DockStyle.Fill;
			Controls.Add(EConsentControl);
		}

		public ESelectConsentUserControl EConsentControl { get; }

		public void SetCase(TxCase txCase)
		{
			_case = txCase;
			DataRefresh();
		}

		public void SetPatient(Patient pat)
		{
		}

		public void DataRefresh()
		{
			Enabled = _case != null;
			EConsentControl.EConsentList = _case == null ? null : _case.ElectronicConsents;
		}
	}

	/// <summary>
	/// Case presentation setup: the sections of the default case presentation outline, those that
	/// the presentation of the selected case shows checked.
	/// </summary>
	public class PresenterUserControl : UserControl, ITxExplorerBarSubControl
	{
		private readonly CheckedListBox _sections = new CheckedListBox();
		private TxCase _case;

		public PresenterUserControl()
		{
			_sections.Dock = DockStyle.Fill;
			Controls.Add(_sections);
		}

		public void SetCase(TxCase txCase)
		{
			_case = txCase;
			DataRefresh();
		}

		public void SetPatient(Patient pat)
		{
		}

		public void DataRefresh()
		{
			_sections.Items.Clear();
			Enabled = _case != null;
			CaseTemplateTheme outline = new CaseTemplateTheme();
			ThemeManager themes = new ThemeManager("PresCaseTempl", typeof(CaseTemplateTheme), Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);
			foreach (Rallato.Common.Interfaces.Settings.ITheme theme in themes.Themes)
			{
				if (theme is CaseTemplateTheme && theme.ThemeName == TxCaseHelper.DefaultCasePresentationOutline)
					outline = (CaseTemplateTheme)theme;
			}
			foreach (CaseTemplateNode node in outline.TemplateItems.Nodes)
				_sections.Items.Add(node.Description, node.Include);
		}
	}
}
