/*
 * Runs a data service request passed as JSON text and returns a bool.
 */
namespace Rallato.Common.PelneroDataService
{
    public interface IDataServiceExecutor
    {
        bool Execute(string jsonData);
    }
}
