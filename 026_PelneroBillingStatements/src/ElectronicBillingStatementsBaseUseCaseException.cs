/*
 * An exception that carries only a message and is usable only inside this assembly.
 */
using System;

namespace Pelnero.BillingStatements
{
    internal class ElectronicBillingStatementsBaseUseCaseException : Exception
    {
        public ElectronicBillingStatementsBaseUseCaseException(string message) : base(message)
        {
        }
    }
}
