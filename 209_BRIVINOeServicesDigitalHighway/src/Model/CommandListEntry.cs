/*
 * Pairs a command string with a settable reference count. ToString returns only the command, which
 * is null until it is set.
 */
using System.Xml.Serialization;

namespace BRIVINO.eServices.DigitalHighway.Model
{
    public class CommandListEntry
    {
        private string command;

        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private int referenceCount;

        public int ReferenceCount
        {
            get { return referenceCount; }
            set { referenceCount = value; }
        }

        public override string ToString()
        {
            return Command;
        }
    }
}
