/*
 * Base for instructions: a subclass parses its text in ReadInstruction, keeps the raw string, and
 * reports success from Process.
 */
namespace Updater_OnWorkComplete.BL
{
    using System;

    internal abstract class BaseInstruction
    {
        // ******************** PROPERTIES ******************** //
        protected string[] Data { get; set; }
        /// <summary>
        /// The protected setter means only subclass parsing can set it.
        /// </summary>
        public string OriginalInstructionString { get; protected set; }

        // ******************** PUBLIC METHODS ******************** //
        public abstract bool Process();

        // ******************** NON-PUBLIC METHODS ******************** //
        protected abstract void ReadInstruction(String instruction);
    }
}
