/*
 * Reads, checks for and writes carrier exception records over a caller-supplied connection. Each
 * operation has a network flag, so in-network and out-of-network sets stay separate.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceExceptionsDao
    {
        List<InsException> GetExceptions(IConnection connection, int recCarrierId, bool outOfNetwork);

        bool CarrierHasExceptions(IConnection connection, int recCarrierId, bool outOfNetwork);
        /// <summary>
        /// The whole list for one carrier and network is passed in one call.
        /// </summary>
        void WriteExceptionsForCarrier(IConnection connection, int carrierId, List<InsException> exceptionsList, bool isOutOfNetwork);
    }
}
