/*
 * Exposes RegFuncs.InTutorMode through the ITutorDao interface, adding no logic of its own.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Shared.Nondb;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class TutorDao : ITutorDao
    {
        public bool InTutorMode()
        {
            return RegFuncs.InTutorMode();
        }
    }
}
