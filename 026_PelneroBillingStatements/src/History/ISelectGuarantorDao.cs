using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.History
{
    /// <summary>
    /// Interface for Dao methods to retrieve single guarantor data
    /// </summary>
    public interface ISelectGuarantorDao
    {
        /// <summary>
        /// Gets basic guarantor info based on selection.
        /// </summary>
        /// <param name="selectedGuarantorId"> Id that is associated with guarantor in selected row</param>
        /// <returns> Returns a collection of info relevant to selected account guarantor</returns>
        SimplePatient Execute(int selectedGuarantorId);
    }
}
