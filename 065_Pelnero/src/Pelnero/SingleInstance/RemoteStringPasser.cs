using System;
using System.Runtime.Remoting;

namespace Pelnero.SingleInstance
{
    /// <summary>
    /// Server-side object that client processes call through the IPC proxy and that forwards to the
    /// RemoteServer.
    /// </summary>
    public class RemoteStringPasser : MarshalByRefObject
    {
        /// <summary>
        /// Provides a Remoting server that can be notified by another user session that a new instance was started.
        /// </summary>
        /// <param name="message">The kind of message sent by the other user session</param>
        /// <param name="data">The data sent with the message</param>
        public void ReplyMessage(RemoteMessage message, object data)
        {
            switch (message)
            {
                case RemoteMessage.ArgumentsPass:
                    // A payload that is not a string array arrives as null and is dropped below.
                    ReplyArgumentsPassMessage(data as string[]);
                    break;

                case RemoteMessage.ActivateInstance:
                    // Activation requests go straight through; arguments go via InfoStrings so
                    // they are copied first.
                    RemoteServer.RemotingServer.PassMessage(message, data);
                    break;
            }
        }

        /// <summary>
        /// Provides a Remoting server that can be notified by another user session that a new instance was started.
        /// </summary>
        /// <param name="args">Passes the other user sessions command line</param>
        void ReplyArgumentsPassMessage(string[] args)
        {
            if (args != null)
                RemoteServer.RemotingServer.InfoStrings = args;
        }
    }
}
