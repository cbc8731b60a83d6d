/*
 * Declares a single parameterless check, IsInstalled, that returns true or false.
 */
namespace Brivino.Pos.Worldpay.Core.Settings
{
    public interface IValidateTriPosService
    {
        bool IsInstalled();
    }
}
