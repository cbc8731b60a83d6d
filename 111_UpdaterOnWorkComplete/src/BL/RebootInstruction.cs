/*
 * Keeps a reboot instruction's raw text so it can be written back; it parses nothing, and Process
 * always succeeds without acting.
 */
namespace Updater_OnWorkComplete.BL
{
    internal class RebootInstruction : BaseInstruction
    {
        public RebootInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }

        public override bool Process()
        {
            return true;
        }

        protected override void ReadInstruction(string instruction)
        {
            OriginalInstructionString = instruction;
        }
    }
}
