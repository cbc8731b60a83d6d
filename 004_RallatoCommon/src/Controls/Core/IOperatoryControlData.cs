/*
 * Operatory id string, title and byte IdNum for display in a control.
 */
namespace Rallato.Common.Controls.Core
{
    public interface IOperatoryControlData
    {
        string OperatoryId { get; }
        string Title { get; }
        byte IdNum { get; }
    }
}
