/*
 * Holds parsed update instructions as a list and builds each one from a text line by its leading
 * keyword. Callers then pull out the instructions of one kind to process them.
 */
using System.Collections.Generic;
using System.Linq;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.BL
{
    class UpdaterInstructionList : List<BaseInstruction>
    {
        /// <summary>
        /// Returns a new list, so removing items from the result leaves this list unchanged; a type
        /// with no case gives an empty list.
        /// </summary>
        public List<BaseInstruction> GetInstructions(InstructionType type)
        {
            List<BaseInstruction> buf = Enumerable.Empty<BaseInstruction>().ToList();
            switch (type)
            {
                case InstructionType.Copy:
                    buf = this.OfType<CopyInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Delete:
                    buf = this.OfType<DeleteInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Reboot:
                    buf = this.OfType<RebootInstruction>().ToList<BaseInstruction>();
                    break;
                case InstructionType.Launch:
                    buf = this.OfType<LaunchInstruction>().ToList<BaseInstruction>();
                    break;
                default:
                    break;
            }
            return buf;
        }

        public void AddInstruction(string instructionString)
        {
            // The prefix checks are case-sensitive, and any line without a known keyword, a
            // malformed one included, becomes a CopyInstruction.
            if (instructionString.StartsWith("DELETE"))
                this.Add(new DeleteInstruction(instructionString));
            else if (instructionString.StartsWith("REBOOT"))
                this.Add(new RebootInstruction(instructionString));
            else if (instructionString.StartsWith("LAUNCH"))
                this.Add(new LaunchInstruction(instructionString));
            else
                this.Add(new CopyInstruction(instructionString));
        }

    }
}
