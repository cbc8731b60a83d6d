/*
 * Carries the view and parent control that SaveCommand passes as its parameter into the save.
 */
namespace Rallato.WorldpaySettings
{
    public class SaveWorldpayParameters
    {
        public IWorldpaySettingsUserControl WorldpaySettingsUserControl { get; set; }
        public object ParentUserControl { get; set; }
    }
}
