using System;
using System.Threading.Tasks;
namespace Rallato.Common.SocketService
{
    /// <summary>
    /// Message Handler interface.
    /// Implementing object is the handler for specific type of socket message.
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// GUID of implementing handler instance.
        /// Used in MessageMonitorService, where handlers are registered to certain types of messages.
        /// As it is an instance property, handler can be registered multiple times for the same type
        /// of message to handle messages in parallel.
        /// </summary>
        string GUID
        {
            // Because the GUID belongs to the instance, registering several instances for one
            // message type gives each its own identity.
            get;
        }

        /// <summary>
        /// Determines whether implementor is capable of handling specified type of socket message.
        /// </summary>
        /// <param name="type">String representation of message type</param>
        /// <returns>true if the message type can be handled, otherwise false</returns>
        bool CanHandleType(string type);

        /// <summary>
        /// Main method. 
        /// Executes the handler code.
        /// Gets called by MessageMonitorService.
        /// A handler job is to forward the message to BO and return the result via another message.
        /// </summary>
        /// <param name="message">string representation of the message</param>
        /// <param name="getToken">an async Func that could be optionally invoked to get an authentication token</param>
        void Execute(string message, Func<Task<string>> getToken);
    }
}
