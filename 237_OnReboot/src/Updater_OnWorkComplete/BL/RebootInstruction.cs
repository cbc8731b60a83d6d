/*
 * An instruction that only keeps its source text: the constructor stores it through
 * ReadInstruction, Data stays unset, and Process always returns true without acting.
 */
namespace Updater_OnWorkComplete.BL
{
    using Rallato.Updater.MiscClasses;
    using System;

    internal class RebootInstruction : BaseInstruction
    {
        public RebootInstruction( String instruction )
        {
            this.ReadInstruction( instruction );
        }

        // ******************** PUBLIC METHODS ******************** //
        public override bool Process()
        {
            return true;
        }

        // ******************** NON-PUBLIC METHODS ******************** //
        protected override void ReadInstruction(String instruction)
        {
            this.OriginalInstructionString = instruction;
        }
    }
}
