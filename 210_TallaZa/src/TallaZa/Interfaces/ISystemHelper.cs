/*
 * Declares lookups of the workstation name and the temporary folder path.
 */
namespace TallaZa.Interfaces
{
    public interface ISystemHelper
    {
        string GetWorkStationName();
        string GetTempFolderPath();
    }
}
