using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Misc;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.Controls.TxPresenter.Helper_Forms
{
	/// <summary>The financing descriptions that cases can take (admin.fulldef, type TxFinancceDesc).</summary>
	public static class TxCaseFinancingSetupForm
	{
		public static void Launch()
		{
			using (Form form = new DefinitionListForm("Case Financing Setup", Load,
				text => new TxFinanceDescriptionRecord { Description = text }.Insert(),
				(record, text) => { ((TxFinanceDescriptionRecord)record).Description = text; ((TxFinanceDescriptionRecord)record).Update(); },
				record => ((TxFinanceDescriptionRecord)record).Delete()))
				form.ShowDialog();
		}

		private static IEnumerable<KeyValuePair<object, string>> Load()
		{
			foreach (TxFinanceDescriptionRecord record in EntityCollection<TxFinanceDescriptionRecord>.LoadAll())
				yield return new KeyValuePair<object, string>(record, record.Description);
		}
	}

	/// <summary>The patient-friendly (layman) descriptions of the procedure codes (admin.proccode).</summary>
	public static class TxProcPatFriendlyDescForm
	{
		public static void Launch()
		{
			using (Form form = new DefinitionListForm("Patient-Friendly Descriptions", Load,
				null,
				(record, text) => { ((ProcPatientFriendlyRecord)record).LaymanDescription = text; ((ProcPatientFriendlyRecord)record).Update(); },
				null))
				form.ShowDialog();
		}

		private static IEnumerable<KeyValuePair<object, string>> Load()
		{
			foreach (ProcPatientFriendlyRecord record in EntityCollection<ProcPatientFriendlyRecord>.LoadAll())
				yield return new KeyValuePair<object, string>(record, record.CodeId + ": " + record.LaymanDescription);
		}
	}
}
