namespace BRIVINO.Interfaces.Voice
{
    public partial class VocabItem
    {
        /// <summary>An entry shown as displayText and recognized by any of recogTexts.</summary>
        public VocabItem(long retCode, string displayText, string[] recogTexts)
            : this(retCode, null, displayText, recogTexts)
        {
        }

        /// <summary>An entry of a parent menu (parentText) shown as displayText and recognized by any of recogTexts.</summary>
        public VocabItem(long retCode, string parentText, string displayText, string[] recogTexts)
            : this(retCode, recogTexts)
        {
            ParentText = parentText;
            DisplayText = displayText;
        }

        /// <summary>The return code the engine reports when the entry is recognized (the Id).</summary>
        public long RetCode
        {
            get { return Id; }
        }

        public string ParentText { get; private set; }

        private string _displayText;

        /// <summary>The entry's text as shown; the first phrase when none was given.</summary>
        public string DisplayText
        {
            get { return _displayText ?? (Phrases.Length > 0 ? Phrases[0] : string.Empty); }
            private set { _displayText = value; }
        }

        /// <summary>The phrases that select the entry.</summary>
        public string[] ArrRecogText
        {
            get { return Phrases; }
        }
    }
}
