namespace Brivino.Pos.Core.Settings
{
    /// <summary>
    /// The merchant account settings of one card processor; each processor's model implements it.
    /// </summary>
    public interface IMerchantSettingsModel
    {
    }
}
