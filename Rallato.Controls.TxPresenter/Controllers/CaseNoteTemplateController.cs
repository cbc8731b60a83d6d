using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Controls.TxPresenter.Helper_Forms;
using Rallato.Persist;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.Controls.TxPresenter.Controllers
{
	/// <summary>The setup of the case note templates' names (admin.fulldef, type TxTemplateName).</summary>
	public class CaseNoteTemplateController
	{
		public static class Factory
		{
			public static CaseNoteTemplateController Make()
			{
				return new CaseNoteTemplateController();
			}
		}

		public void Execute()
		{
			using (Form form = new DefinitionListForm("Case Note Template Setup", Load,
				text => new TxTemplateNameRecord { Description = text }.Insert(),
				(record, text) => { ((TxTemplateNameRecord)record).Description = text; ((TxTemplateNameRecord)record).Update(); },
				record => ((TxTemplateNameRecord)record).Delete()))
				form.ShowDialog();
		}

		private static IEnumerable<KeyValuePair<object, string>> Load()
		{
			foreach (TxTemplateNameRecord record in EntityCollection<TxTemplateNameRecord>.LoadAll())
				yield return new KeyValuePair<object, string>(record, record.Description);
		}
	}
}
