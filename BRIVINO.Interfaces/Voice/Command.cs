namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// A voice command: its vocabulary entry and the name of the public handler,
    /// bool Handler(Command, string context, string recognizedText), that the voice system calls.
    /// </summary>
    public partial class Command
    {
        public Command(VocabItem item, string handlerName)
        {
            Item = item;
            HandlerName = handlerName;
            Show = true;
        }

        /// <summary>A command that carries an object of the caller's for its handler.</summary>
        public Command(VocabItem item, string handlerName, object userDefObj)
            : this(item, handlerName)
        {
            UserDefObj = userDefObj;
        }

        public object UserDefObj { get; private set; }

        public VocabItem Item { get; private set; }

        public string HandlerName { get; private set; }

        /// <summary>Whether the command is offered in the current context.</summary>
        public bool Show { get; set; }
    }
}
