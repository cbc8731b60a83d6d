namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// This class defines a model object for the parameters required to reroute an update to a specific practice type
    /// based on the command routing list.
    /// </summary>
    public class RouteMSIUpdateParameters
    {
        /// <summary>
        /// Defines the input folder for this command.
        /// </summary>
        private string routingSourceFolder = string.Empty;

        /// <summary>
        /// Defines the output parameter for this command.
        /// </summary>
        private string routingDesintationFolder = string.Empty;

        /// <summary>
        /// Gets or sets the RoutingSourceFolder
        /// </summary>
        public string RoutingSourceFolder
        {
            get
            {
                return this.routingSourceFolder;
            }
            set
            {
                this.routingSourceFolder = value;
            }
        }

        /// <summary>
        /// Gets or sets the RoutingDestinationFolder
        /// </summary>
        public string RoutingDestinationFolder
        {
            get
            {
                return this.routingDesintationFolder;
            }
            set
            {
                this.routingDesintationFolder = value;
            }
        }
    }
}
