/*
 * Appends one line to the shared ArchiveNote describing the patient's employer: the header, the
 * name, the address parts and the formatted phone, each joined by StringBuilderHelpers.AppendNext.
 * The step runs only when the context has an employer.
 */
using Pelnero.Family.Data;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using SB = System.Text.StringBuilder;
using System.Diagnostics.CodeAnalysis;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class AppendEmployerInfoNoteCommand : ArchiveCommandBase
	{
		private const string EmployerNoteHeader = ">Employer Information: ";
		private readonly string _header;

		public AppendEmployerInfoNoteCommand()
		{
			_header = EmployerNoteHeader;
		}

		/// <summary>
		/// Lets a caller replace the default header, which is written exactly as given, right
		/// before the employer name.
		/// </summary>
		public AppendEmployerInfoNoteCommand(string header)
		{
			_header = header;
		}

		public override string StepName => "Append Employer Info Note";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			return context.PatientEmployer != null;
		}

		public override void Execute(IPatientArchiveContext context)
		{
			var sb = new SB();
			const string separator = ", ";
			// The leading line break starts this entry on its own line after whatever text the
			// note already holds.
			sb.AppendLine();
			sb.Append(_header);
			sb.Append(context.PatientEmployer.Name);
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.Street, separator);
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.StreetAlt, separator);
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.City, separator);
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.State, separator);
			// Zip is joined to the state with a space instead of the comma that the other address
			// parts use.
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.Zip, " ");
			StringBuilderHelpers.AppendNext(sb, context.PatientEmployer.Phone.FormatPhone(), separator);
			// Appending rather than assigning keeps the text that earlier commands added in front
			// of this entry.
			context.ArchiveNote += sb.ToString();
		}
	}
}
