/*
 * Declares a contract for tab views with one method that initializes their content.
 */
namespace UpdateManager.Shell.Utils
{
    interface ITabView
    {
        void InitializeContent();
    }
}
