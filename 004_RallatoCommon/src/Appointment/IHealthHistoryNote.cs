/*
 * Declares a note's editable text, a changed flag, and apply, add and delete operations.
 */
namespace Rallato.Common.Appointment
{
    /// <summary>
    /// Health history note 
    /// </summary>
    public interface IHealthHistoryNote
    {
        string Text { get; set; }
        bool IsTextChanged { get; }
        void ApplyChanges();
        void Add();
        void Delete();
    }
}
