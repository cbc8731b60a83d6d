namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// Defines the parameters required for the RouteUpdate DigitalHighway command.
    ///</summary>
    public class RouteUpdateParameters
    {
        private string routingSourceFolder = string.Empty;
        /// <summary>
        /// Indicates the absolute path of the folder that will be expanded
        /// and routed on the local computer. The content of this folder may
        /// contain HandlingInstructions file that indicates how to further
        /// handle the content of this folder.
        /// </summary>
        public string RoutingSourceFolder
        {
            set { routingSourceFolder = value; }
            get { return routingSourceFolder; }
        } // end RoutingSourceFolder

        private string routingDestinationFolder = string.Empty;
        /// <summary>
        /// Indicates the folder that the content of the extraction of the
        /// RoutingSourceFolder should be routed.
        /// </summary>
        public string RoutingDestinationFolder
        {
            set { routingDestinationFolder = value; }
            get { return routingDestinationFolder; }
        } // end RoutingDestinationFolder
    } // end RouteUpdateParameters
} // end namespace BRIVINO.eServices.DigitalHighway.Commands.Model
