/*
 * Header text, displayed aspect and key identifier name for one list column.
 */
namespace Rallato.Common.Controls.Core
{
    public interface IDataProviderColumn
    {
        string ColumnName { get; }
        string AspectName { get; }
        string IdentiferName { get; }
    }
}
