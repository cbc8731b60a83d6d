/*
 * Abstract base for one parsed instruction line: subclasses parse the text into Data, then Process
 * reports success.
 */
namespace Updater_OnWorkComplete.BL
{
    abstract class BaseInstruction
    {
        protected abstract void ReadInstruction(string instruction);
        public abstract bool Process();
        protected string[] Data { get; set; }
        public string OriginalInstructionString { get; protected set; }
    }
}
