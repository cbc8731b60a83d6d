/*
 * Lists LogonUser records, or fetches one by its string id.
 */
using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    public interface ILogonUserDAL
    {
        List<LogonUser> GetList();
        
        LogonUser Get(string id);
    }
}
