using System.Collections.Generic;

namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// The commands of a voice context, reached by the index that Add returns.
    /// </summary>
    public class CommandList : List<Command>
    {
        /// <summary>Adds the command and returns its index.</summary>
        public new int Add(Command command)
        {
            base.Add(command);
            return Count - 1;
        }
    }
}
