/*
 * Appends one line to ArchiveNote for each insurance in the context. Each line starts with a
 * header saying whether the insurance fills the patient's primary or secondary dental or medical
 * slot. The header is followed by the company, group plan, address, phone with extension, and
 * group number. Each part is joined by StringBuilderHelpers.AppendNext.
 */
using Pelnero.Family.Data;
using Rallato.Common.Helpers;
using System.Linq;
using Rallato.Common.Patient;
using SB = System.Text.StringBuilder;
using System.Diagnostics.CodeAnalysis;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class AppendInsuranceInfoNoteCommand : ArchiveCommandBase
	{
		private const string NoteSeparator = ", ";
		private const string PrimaryInsuranceNoteHeader = ">Dental Insurance (Primary):";
		private const string SecondaryInsuranceNoteHeader = ">Dental Insurance (Secondary):";
		private const string PrimaryMedicalInsuranceNoteHeader = ">Medical Insurance (Primary):";
		private const string SecondaryMedicalInsuranceNoteHeader = ">Medical Insurance (Secondary):";

		public override string StepName => "Append Insurance Info Note";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			return context.Insurances.Any();
		}


		public override void Execute(IPatientArchiveContext context)
		{
			var sb = new SB();
			// No PartyId filter is applied here, unlike the cleanup commands, so every insurance
			// in the context gets a line.
			foreach(var insurance in context.Insurances)
			{
				// Each insurance line begins with a line break so that entries never run together.
				sb.AppendLine();
				sb.Append(GetNoteHeader(insurance, context.Patient));
				StringBuilderHelpers.AppendNext(sb, insurance.CompanyName, " ");
				StringBuilderHelpers.AppendNext(sb, insurance.GroupName, ", (Group Plan) ");
				StringBuilderHelpers.AppendNext(sb, insurance.Street, NoteSeparator);
				StringBuilderHelpers.AppendNext(sb, insurance.StreetAlt, NoteSeparator);
				StringBuilderHelpers.AppendNext(sb, insurance.City, NoteSeparator);
				StringBuilderHelpers.AppendNext(sb, insurance.State, NoteSeparator);
				StringBuilderHelpers.AppendNext(sb, insurance.ZipCode, " ");
				StringBuilderHelpers.AppendNext(sb, insurance.Phone.FormatPhone(), NoteSeparator);
				StringBuilderHelpers.AppendNext(sb, insurance.PhoneExt, " ext. ");
				StringBuilderHelpers.AppendNext(sb, insurance.GroupNum, ", (Group #) ");
			}
			context.ArchiveNote += sb.ToString();
		}

		/// <summary>
		/// The four checks run in order and a later match overwrites an earlier one. For example,
		/// if an insured id is both the dental primary and the medical primary, the medical primary
		/// header wins. The medical secondary header beats all the others. If nothing matches, the
		/// header stays empty and the line starts directly with the company name.
		/// </summary>
		private string GetNoteHeader(Models.Insurance insurance, Models.Patient patient)
		{
			var header = string.Empty;
			if(patient.PrimaryInsuredId == insurance.InsuredId)
			{
				header = PrimaryInsuranceNoteHeader;
			}
			if(patient.SecondaryInsuredId == insurance.InsuredId)
			{
				header = SecondaryInsuranceNoteHeader;
			}
			if(patient.PrimaryMedicalInsuredId == insurance.InsuredId)
			{
				header = PrimaryMedicalInsuranceNoteHeader;
			}
			if(patient.SecondaryMedicalInsuredId == insurance.InsuredId)
			{
				header = SecondaryMedicalInsuranceNoteHeader;
			}
			return header;
		}
	}
}
