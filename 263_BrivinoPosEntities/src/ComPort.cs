namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Serial Port.
    /// </summary>
    public class ComPort
    {
        /// <summary>
        /// Gets or sets the port name.
        /// </summary>
        public string Port
        {
            // Port identifier with a description for display.
            get; set;
        }



        /// <summary>
        /// Gets or sets the port description.
        /// </summary>
        public string Description
        {
            get; set;
        }
    }
}
