/*
 * Loads every procedure code along with its dental treatment area over the caller's connection.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace InsuranceCoverage.Interfaces
{
    public interface IProcedureCodeDao
    {
        List<ProcedureCode> GetAllWithDentalTreatmentArea(IConnection connection);
    }
}
