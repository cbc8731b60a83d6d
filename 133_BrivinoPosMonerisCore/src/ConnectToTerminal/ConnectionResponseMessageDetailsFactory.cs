/*
 * Turns an exception raised while connecting into the message shown to the user for it.
 * MakeMessageDetails picks one of three fixed messages by exception type. Each message is built
 * fresh, with the application name as its title and inside the action text, so the text follows
 * BrivinoProductFactory.ApplicationName.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public static class ConnectionResponseMessageDetailsFactory
    {
        /// <summary>
        /// The is checks also match subclasses. An exception of neither type, or a null argument,
        /// falls through to the generic message. Timeout is tested before the ECR id case, so an
        /// exception matching both gets the timeout text.
        /// </summary>
        public static MessageDetails MakeMessageDetails(Exception exception)
        {
            if (exception is TerminalTimeoutException)
                return ConnectionTimeoutExceptionMessage();

            if (exception is InvalidEcrIdException)
                return InvalidEcrIdExceptionMessage();

            return GenericExceptionMessage();
        }

        private static MessageDetails ConnectionTimeoutExceptionMessage()
        {
            return new MessageDetails
            {
                Message = "The connection request with the PINpad device has timed out.",
                ActionStep = "Please check the cable connection from the PINpad device, click the \"Auto Detect\" button in " +
                    BrivinoProductFactory.ApplicationName +
                    " settings, and try again.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }

        /// <summary>
        /// Chosen for InvalidEcrIdException; unlike the other two messages, it points the user to
        /// device setup rather than to cable and port checks.
        /// </summary>
        private static MessageDetails InvalidEcrIdExceptionMessage()
        {
            return new MessageDetails
            {
                Message = "The connected PINpad device needs to be setup in order to process transactions.",
                ActionStep = "Please go to the " + BrivinoProductFactory.ApplicationName + " settings and setup the PINpad device on this computer.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }

        private static MessageDetails GenericExceptionMessage()
        {
            return new MessageDetails
            {
                Message = "An error has occurred connecting to the PINpad device.",
                ActionStep = "Please check the cable connection from the PINpad device, check the com port setting in " + BrivinoProductFactory.ApplicationName +
                    " settings, and try again.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }
    }
}
