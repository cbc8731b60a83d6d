namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Device View Model.
    /// </summary>
    public class DeviceViewModel
    {
        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public string Device
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        /// <value>The device description.</value>
        public string Description
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the device status.
        /// </summary>
        /// <value>The device status.</value>
        public string Status
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the device lane id.
        /// </summary>
        public int LaneId
        {
            // LaneId defaults to 0 when not set.
            get;
            set;
        }
    }
}
