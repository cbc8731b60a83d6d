/*
 * Event data that carries one command string, set at construction and read-only afterwards.
 */
using System;

namespace BRIVINO.eServices.DigitalHighway.Eventing
{
    public class CommandEventArgs : EventArgs
    {
        private string command;

        public string Command
        {
            get { return command; }
        }

        public CommandEventArgs(string command)
        {
            this.command = command;
        }
    }
}
