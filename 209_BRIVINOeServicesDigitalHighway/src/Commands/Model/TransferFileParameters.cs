namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// This class defines a model object for the parameters used for the transfer of files to destinations outside 
    /// the RoutingDestinationFolder 
    /// </summary>
    public class TransferFileParameters
    {
        /// <summary>
        /// Defines the input parameter for this command.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Defines the input parameter for this command.
        /// </summary>
        private string destinationAddress = string.Empty;

        /// <summary>
        /// Defines the optional input handling parameter for this command.
        /// </summary>
        private string handlingInstructions = string.Empty;

        /// <summary>
        /// Gets or sets the FilePath
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }	
            set
            {
                this.filePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the DestinationAddress
        /// </summary>
        public string DestinationAddress
        {
            get
            {
                return this.destinationAddress;
            }
            set
            {
                this.destinationAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the HandlingInstructions
        /// </summary>
        public string HandlingInstructions
        {
            get
            {
                return this.handlingInstructions;
            }
            set
            {
                this.handlingInstructions = value;
            }
        }
    }
}
