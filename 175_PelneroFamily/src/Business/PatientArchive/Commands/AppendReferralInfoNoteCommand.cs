/*
 * Appends one line to ArchiveNote for each referral, sorted by referral type. Each line gives a
 * Referred To or Referred By header, the person's first and last name, an optional specialty in
 * parentheses, then the address and phone.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using Rallato.Common.Referral;
using System.Linq;
using System.Text;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class AppendReferralInfoNoteCommand : ArchiveCommandBase
	{
		private const string ReferedByString = ">Referred By: ";
		private const string ReferedToString = ">Referred To: ";

		public AppendReferralInfoNoteCommand()
		{
			ReferedByHeader = ReferedByString;
			ReferedToHeader = ReferedToString;
		}

		/// <summary>
		/// The public setters let a caller swap either header after construction; the constructor
		/// fills both with the default texts.
		/// </summary>
		public string ReferedByHeader { get; set; }
		public string ReferedToHeader { get; set; }

		public override string StepName => "Append Referral Info Note";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			var iterator = context.Referrals;
			// A null Referrals collection is treated the same as an empty one, so the step is
			// skipped.
			if(iterator == null)
			{
				return false;
			}
			return iterator.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			var sb = new StringBuilder();
			const string separator = ", ";
			// Sorting on Type groups the referrals by enum value, so all entries of one direction
			// are printed together.
			foreach(var referral in context.Referrals.OrderBy(r => r.Type))
			{
				sb.AppendLine();
				// Referrals to a doctor read "Referred To"; every other type reads "Referred By".
				sb.Append((referral.Type == EReferralType.To) ? ReferedToHeader : ReferedByHeader);
				// The first and last name are joined by one space; a null part is formatted as
				// empty text.
				sb.AppendFormat("{0} {1}", referral.FirstName, referral.LastName);
				// A specialty that is null, empty or only whitespace is left out entirely,
				// parentheses included.
				if(!string.IsNullOrWhiteSpace(referral.SpecialityDescription))
				{
					// Leading spaces are trimmed, so a stored " Orthodontics" prints as
					// "(Orthodontics)".
					sb.AppendFormat(" ({0})", referral.SpecialityDescription.TrimStart(new char[]
					{
						' '
					}));
				}
				StringBuilderHelpers.AppendNext(sb, referral.Street, separator);
				StringBuilderHelpers.AppendNext(sb, referral.StreetAlt, separator);
				StringBuilderHelpers.AppendNext(sb, referral.City, separator);
				StringBuilderHelpers.AppendNext(sb, referral.State, separator);
				StringBuilderHelpers.AppendNext(sb, referral.ZipCode, " ");
				StringBuilderHelpers.AppendNext(sb, referral.Phone.FormatPhone(), " ");
			}
			context.ArchiveNote += sb.ToString();
		}
	}
}
