/*
 * Declares storing one statement status entry, reporting success as a boolean.
 */
namespace Pelnero.Common.Entities
{
    public interface IStatementStatusDao
    {
        bool Add(StatementStatus statementStatus);
    }
}
