using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.ViewBasedClasses;

namespace Rallato.Controls.TxPresenter.Helper_Forms
{
	/// <summary>The note of the carrier of the patient's primary or secondary dental insurance (read only).</summary>
	public static class TxInsuranceNoteForm
	{
		public static void Launch(InsClassEnum insClass, Patient patient)
		{
			if (patient == null)
				return;
			InsurancePlan plan = insClass == InsClassEnum.Primary ? patient.PrimaryDentalInsurance : patient.SecondaryDentalInsurance;
			string title = (insClass == InsClassEnum.Primary ? "Primary" : "Secondary") + " Dental Insurance Notes";
			if (plan.PlanId == 0)
			{
				MessageBox.Show("The patient has no " + (insClass == InsClassEnum.Primary ? "primary" : "secondary") + " dental insurance.", title);
				return;
			}
			ShowText(title, plan.CompanyName, new InsCarrierRecord(plan.PlanId).CarrierNote ?? string.Empty);
		}

		internal static void ShowText(string title, string heading, string text)
		{
			using (Form form = TextForm(title, heading, text))
				form.ShowDialog();
		}

		internal static Form TextForm(string title, string heading, string text)
		{
			Form form = new Form { Text = title, Size = new Size(420, 320), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
			TextBox box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = text };
			Label label = new Label { Text = heading, Dock = DockStyle.Top, Height = 22 };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			form.Controls.Add(box);
			form.Controls.Add(label);
			form.Controls.Add(ok);
			form.AcceptButton = ok;
			return form;
		}
	}

	/// <summary>The maximums and deductibles of the patient's primary and secondary dental plans.</summary>
	public static partial class TxInsuranceBenefitsDetailsForm
	{
		public static void Launch(Patient patient)
		{
			if (patient == null)
				return;
			TxInsuranceNoteForm.ShowText("Insurance Benefits", patient.ToString(), BenefitsText(patient));
		}

		internal static string BenefitsText(Patient patient)
		{
			StringBuilder text = new StringBuilder();
			Append(text, "Primary Dental", patient.PrimaryDentalInsurance);
			Append(text, "Secondary Dental", patient.SecondaryDentalInsurance);
			return text.ToString();
		}

		private static void Append(StringBuilder text, string title, InsurancePlan plan)
		{
			text.Append(title).Append(": ");
			if (plan.PlanId == 0)
			{
				text.AppendLine("none").AppendLine();
				return;
			}
			v_InsurancePlan record = new v_InsurancePlan(plan.PlanId);
			text.AppendLine(plan.CompanyName);
			text.AppendLine("  Maximum per person: " + record.Max_cov_person.ToString("C"));
			text.AppendLine("  Maximum per family: " + record.Max_cov_fam.ToString("C"));
			text.AppendLine("  Standard deductible per person: " + record.Std_ded_perperson.ToString("C"));
			text.AppendLine("  Standard deductible per family: " + record.Std_ded_perfam.ToString("C"));
			text.AppendLine();
		}
	}
}
