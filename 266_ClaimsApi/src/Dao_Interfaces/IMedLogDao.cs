/*
 * Declares a DAO that is loaded from one claim procedure through LoadMedLogDao. Its parameterless
 * getters then expose codes, modifiers, service place, minutes and unit count.
 */
using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IMedLogDao
    {
        void LoadMedLogDao(IClaimProcedureContainer proc, IConnection connection);

        string AmaCptCode { get; }
        string Modifiers1 { get; }
        string Modifiers2 { get; }
        string Modifiers3 { get; }
        string ServicePlace { get; }
        short AnestMinutes { get; }
        byte NumOfUnits { get; }
    }  
}
