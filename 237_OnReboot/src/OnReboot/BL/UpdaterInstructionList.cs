/*
 * Turns instruction lines into instruction objects by their leading keyword and keeps them in file
 * order. It hands back the instructions of one kind on request. GetInstructions returns a new
 * list, so a caller can remove items from this list while walking the result.
 */
using System.Collections.Generic;
using System.Linq;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;

namespace OnReboot.BL
{
    /// <summary>
    /// This class stores the set of instructions to be processed from command set.
    /// It is customized from List<BaseInstruction> to have a list of instructions 
    /// filtered by Instruction type.
    /// </summary>
    internal class UpdaterInstructionList : List<BaseInstruction>
    {
        public List<BaseInstruction> GetInstructions(InstructionType type)
        {
            // An instruction type not matched below yields an empty list rather than null.
            List<BaseInstruction> result = Enumerable.ToList(Enumerable.Empty<BaseInstruction>());

            switch (type)
            {
                case InstructionType.Copy:
                    result = this.OfType<CopyInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Delete:
                    result = this.OfType<DeleteInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Reboot:
                    result = this.OfType<RebootInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Launch:
                    result = this.OfType<LaunchInstruction>().ToList<BaseInstruction>();
                    break;
            }

            return result;
        }

        public void AddInstruction(string instructionString)
        {
            // Prefix checks are case-sensitive and run in this order. Any line not starting with
            // DELETE, REBOOT or LAUNCH becomes a copy instruction: "LAUNCH|B|app.exe" becomes a
            // launch, while "launch|B|app.exe" becomes a copy.
            if (instructionString.StartsWith("DELETE"))
            {
                Add(new DeleteInstruction(instructionString));
            }
            else if (instructionString.StartsWith("REBOOT"))
            {
                Add(new RebootInstruction(instructionString));
            }
            else if (instructionString.StartsWith("LAUNCH"))
            {
                Add(new LaunchInstruction(instructionString));
            }
            else
            {
                Add(new CopyInstruction(instructionString));
            }
        }
    }
}
