namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// Defines the parameters of the Push/Stream update commands: the update to send, the broker
    /// to send it to, and where a streamed update is served.
    /// </summary>
    public class PushUpdateParameters
    {
        public string UpdateFile { get; set; } = string.Empty;

        public string DestinationAddress { get; set; } = string.Empty;

        public string StreamURL { get; set; } = string.Empty;

        public bool DeletePreparationFiles { get; set; }
    }
}
