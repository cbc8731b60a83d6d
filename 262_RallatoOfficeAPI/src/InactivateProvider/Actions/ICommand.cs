/*
 * Internal command contract: check whether a parameter can be executed, then execute with it.
 */
namespace Rallato.Office.API.InactivateProvider.Actions
{
    interface ICommand
    {
        bool CanExecute(object parameter);

        void Execute(object parameter);
    }
}
