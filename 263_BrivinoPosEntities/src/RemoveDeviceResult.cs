namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Result of remove device from configuration.
    /// </summary>
    public enum RemoveDeviceResult : int
    {
        /// <summary>
        /// Devices were not removed from configuration.
        /// </summary>
        NotRemoved = 0,

        /// <summary>
        /// Devices successfully removed from configuration.
        /// </summary>
        Removed,
    }
}
