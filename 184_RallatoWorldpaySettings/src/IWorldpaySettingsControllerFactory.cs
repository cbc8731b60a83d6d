/*
 * Declares a factory that builds a WorldpaySettingsController from a settings view and an untyped
 * parent control.
 */
namespace Rallato.WorldpaySettings
{
    public interface IWorldpaySettingsControllerFactory
    {
        WorldpaySettingsController Make(IWorldpaySettingsUserControl control, object parentUserControl);
    }
}
