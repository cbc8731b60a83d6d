using System;
using System.Collections.Generic;


namespace Report.Common.Services
{
    public interface IAgingsCalculationService
    {
        /// <summary>
        /// Calculates the aging of transactions.
        /// </summary>
        /// <param name="agingDate">An aging date.</param>
        /// <param name="transactions">A transaction list for aging calculation.</param>
        IEnumerable<Agings> CalculateStandard(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions);

        /// <summary>
        /// Calculates the aging of transactions.
        /// </summary>
        /// <param name="agingDate">An aging date.</param>
        /// <param name="transactions">A transaction list for aging calculation.</param>
        /// <param name="subjectIdGetter">A function to get a subject ID from the <see cref="IAgingSourceTransaction"/> object.</param>
        IEnumerable<Agings> CalculateStandard(
            DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions, Func<IAgingSourceTransaction, Int32> subjectIdGetter);

        /// <summary>
        /// Calculates the aging of transactions.
        /// </summary>
        /// <param name="agingDate">An aging date.</param>
        /// <param name="transactions">A transaction list for aging calculation.</param>
        IEnumerable<Agings> CalculateExtended(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions);

        /// <summary>
        /// Calculates the aging of transactions.
        /// </summary>
        /// <param name="agingDate">An aging date.</param>
        /// <param name="transactions">A transaction list for aging calculation.</param>
        /// <param name="subjectIdGetter">A function to get a subject ID from the <see cref="IAgingSourceTransaction"/> object.</param>
        IEnumerable<Agings> CalculateExtended(
            DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions, Func<IAgingSourceTransaction, Int32> subjectIdGetter);

        /// <summary>
        /// Produces one standard aging per month end within the tuple's Start and End.
        /// </summary>
        IEnumerable<Agings> CalculateStandardForEachMonthEnd(
            (DateTime Start, DateTime End) range, IEnumerable<IAgingSourceTransaction> transactions, Func<IAgingSourceTransaction, int> subjectIdGetter);
    }
}
