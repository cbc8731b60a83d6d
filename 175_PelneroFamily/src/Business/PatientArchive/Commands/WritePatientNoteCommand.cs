/*
 * Puts the accumulated ArchiveNote in front of the patient's stored patient note and saves the
 * result, adding a new note when none is stored yet. The step runs only when ArchiveNote has
 * non-whitespace text.
 */
using Pelnero.Family.Data;
using Pelnero.Family.Models;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class WritePatientNoteCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public WritePatientNoteCommand(IPatientArchiveUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public override string StepName => "Write Patient Note";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			return !string.IsNullOrWhiteSpace(context.ArchiveNote);
		}

		public override void Execute(IPatientArchiveContext context)
		{
			var flag = false;
			var note = _unitOfWork.Notes.LoadByIdAndType(context.Patient.Id, NoteType.PatientNote);
			var stringBuilder = new StringBuilder(note.Text);
			// The archive text comes first, then a newline, then the older note text.
			stringBuilder.Insert(0, context.ArchiveNote + System.Environment.NewLine);
			// Leading spaces are trimmed first, then leading CR and LF characters. This removes
			// the line break that an Append command writes at the start of its entry.
			note.Text = stringBuilder.ToString().TrimStart(new char[]
			{
				' '
			}).TrimStart(System.Environment.NewLine.ToCharArray());
			// An Id of 0 marks a note that is not stored yet; before Add it receives the patient
			// id as its key and the PatientNote type.
			if(note.Id == 0)
			{
				note.Id = context.Patient.Id;
				note.Type = NoteType.PatientNote;
				flag = _unitOfWork.Notes.Add(note);
			}
			else
			{
				flag = _unitOfWork.Notes.Update(note);
			}
			if(!flag)
			{
				throw new PatientArchiveException(this, null);
			}
		}
	}
}
