/*
 * Command contract with an untyped parameter; ArchiveCommandBase casts that parameter to an
 * archive context.
 */
namespace Pelnero.Family.Business
{
	internal interface ICommand
	{
		bool CanExecute(object parameter);

		void Execute(object parameter);
	}
}
