namespace BRIVINO.Interfaces.Voice
{
    public partial class Command
    {
        /// <summary>A command shown or not, with the text the engine speaks when it is carried out.</summary>
        public Command(VocabItem item, bool show, string handlerName, string ttsText, object userDefObj)
            : this(item, handlerName, userDefObj)
        {
            Show = show;
            TtsText = ttsText;
        }

        /// <summary>The vocabulary entry (the Item).</summary>
        public VocabItem TItm
        {
            get { return Item; }
        }

        /// <summary>The name of the handler called back (the HandlerName).</summary>
        public string CallBackFunc
        {
            get { return HandlerName; }
        }

        /// <summary>What the engine says when the command is carried out; null for nothing.</summary>
        public string TtsText { get; private set; }
    }
}
