// Stand-in for TX Text Control's editor (TXTextControl.TextControl): a RichTextBox that loads and saves
// its text as RTF or plain text; the members eDex's note control calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum StringStreamType
    {
        PlainText,
        RichTextFormat,
    }

    public enum InsertionMode
    {
        Insert,
        Overwrite,
    }

    public class TextControl : RichTextBox, ISupportInitialize
    {
        public TextControl()
        {
            Selection = new Selection(this);
        }

        /// <summary>The tool bar that formats this editor's text.</summary>
        public ButtonBar ButtonBar { get; set; }

        public InsertionMode InsertionMode { get; set; }

        /// <summary>The selected text (at the caret when nothing is selected).</summary>
        public Selection Selection { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Load(string text, StringStreamType type)
        {
            if (type == StringStreamType.RichTextFormat && text != null && text.TrimStart().StartsWith("{\\rtf"))
                Rtf = text;
            else
                Text = text ?? string.Empty;
        }

        public void Save(out string text, StringStreamType type)
        {
            text = type == StringStreamType.RichTextFormat ? Rtf : Text;
        }
    }

    public class Selection
    {
        private readonly TextControl _owner;

        internal Selection(TextControl owner)
        {
            _owner = owner;
        }

        /// <summary>Puts the text in place of the selection.</summary>
        public void Load(string text, StringStreamType type)
        {
            if (type == StringStreamType.RichTextFormat && text != null && text.TrimStart().StartsWith("{\\rtf"))
                _owner.SelectedRtf = text;
            else
                _owner.SelectedText = text ?? string.Empty;
        }
    }
}
