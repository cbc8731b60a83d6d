/*
 * Appends a dashed Archived marker to ArchiveNote, holding the server's current date in the
 * region-specific date format. The step always runs because it keeps the base CanExecute.
 */
using Pelnero.Family.Data;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class AppendPatientArchivedNoteCommand : ArchiveCommandBase
	{
		private const string ArchivedNoteTemplate = "-----Archived {0}-----";
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public AppendPatientArchivedNoteCommand(IPatientArchiveUnitOfWork context)
		{
			_unitOfWork = context;
		}

		public override string StepName => "Append Patient Archived Note";

		public override void Execute(IPatientArchiveContext context)
		{
			var serverDateTime = _unitOfWork.Notes.GetServerDateTime();
			// Taking Date drops the time of day, so only the calendar day is printed.
			var text = serverDateTime.Date.ToString(Rallato.Common.RegionSpecificStringGetter.GetDateFormat());
			context.ArchiveNote += string.Format(ArchivedNoteTemplate, text);
		}
	}
}
