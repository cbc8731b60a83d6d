/*
 * Describes a command to run at start-up: a description, the command text and a RunOnce flag.
 * ToString returns only the description, so lists that display the object show that text, or
 * nothing when it is null.
 */
using System;

namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    public class StartUpCommand
    {
        private String _commandDescription;
        private String _command;
        private bool _runOnce;

        public String CommandDescription
        {
            get { return _commandDescription; }
            set { _commandDescription = value; }
        }

        public String Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public bool RunOnce
        {
            get { return _runOnce; }
            set { _runOnce = value; }
        }

        public override string ToString()
        {
            return CommandDescription;
        }


    }
}
