/*
 * Declares calls to load and refresh practice data and to look up an admin contact's NPI.
 */
using ClaimsApi.Dao;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IPracticeDao
    {
        ClaimPracticeData Load();
        void Refresh();
        string LoadAdminContactNpi(string adminContact);
    }
}
