/*
 * Declares updating the system requirements info and clearing its old data, reporting success.
 */
namespace TallaZa.Interfaces
{
    public interface ISystemRequirementsHelper
    {
        void UpdateSystemRequirementsInfo();
        bool ClearOldSystemRequirementsData();
    }
}
