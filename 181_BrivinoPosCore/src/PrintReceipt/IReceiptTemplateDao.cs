/*
 * Declares a parameterless call that returns the receipt template file as a string.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IReceiptTemplateDao
    {
        string GetTemplateFile();
    }
}
