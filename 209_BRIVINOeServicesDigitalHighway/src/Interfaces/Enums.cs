namespace BRIVINO.eServices.DigitalHighway
{
    public enum DigitalHighwayConnectedState { Disconnected, Connected }

    public enum CommandResponseStatus { Success = 0, GeneralError, RoutingError }

    public enum StorageType { Standard, Isolated }

    public enum FileState { Incomplete, Complete }

    public enum ArchitectureType { Any, X86, X64 }
}

namespace BRIVINO.eServices.DigitalHighway.Interfaces
{
    public enum ConnectionAgentState { Evaluate, Find, Connect }
}

// Named by the Digital Highway's users, holding nothing that this library uses.
namespace BRIVINO.eServices.DigitalHighway.Queues { }
namespace BRIVINO.eServices.DigitalHighway.Exceptions { }

namespace BRIVINO.eServices.DigitalHighway.Interfaces
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        public T Data { get; private set; }

        public EventArgs(T data)
        {
            Data = data;
        }
    }
}

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    public enum KeyValidationStatus { Valid, Invalid, Error }

    /// <summary>
    /// Raised with the broker's subscriber addresses, serialized, whenever they change.
    /// </summary>
    public delegate void CommandBrokerSubscriptionEventHandler(object sender, string subscriberAddresses);
}
