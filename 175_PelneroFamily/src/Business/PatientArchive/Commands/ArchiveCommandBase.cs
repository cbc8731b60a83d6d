/*
 * Base class for the archive steps. It adapts the untyped ICommand calls to typed context methods
 * by casting, and it defaults CanExecute to true, so a step without an override always runs.
 */
namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal abstract class ArchiveCommandBase : ICommand, IStepNameAware
	{
		public abstract string StepName { get; }
		public abstract void Execute(IPatientArchiveContext context);

		bool ICommand.CanExecute(object parameter)
		{
			return CanExecute((IPatientArchiveContext) parameter);
		}

		void ICommand.Execute(object parameter)
		{
			Execute((IPatientArchiveContext) parameter);
		}

		public virtual bool CanExecute(IPatientArchiveContext context)
		{
			return true;
		}
	}
}
