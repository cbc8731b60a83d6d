// Stand-in for Microsoft Word's object model (Microsoft.Office.Interop.Word), not Word itself: a
// document is plain text plus its fields, so that the Word add-in (227) can run outside Word.
// Only the members that the add-in calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdMailMergeComparison
    {
        wdMergeIfEqual = 0,
        wdMergeIfIsNotBlank = 7
    }

    public class Application
    {
        public Application() { ActiveDocument = new Document(); }
        public Document ActiveDocument { get; private set; }
        public Selection Selection { get { return ActiveDocument.Selection; } }
    }

    /// <summary>
    /// A document: one text in which each field stands as Word shows field codes, "{ CODE }",
    /// fields nested in another field's code included.
    /// </summary>
    public class Document
    {
        internal readonly StringBuilder Buffer = new StringBuilder();

        internal Document()
        {
            Selection = new Selection(this);
            MailMerge = new MailMerge(this);
        }

        public Selection Selection { get; private set; }
        public MailMerge MailMerge { get; private set; }
        public Fields Fields { get { return new Fields(this); } }

        /// <summary>The text with each field shown as its code in braces.</summary>
        public string TextWithFieldCodes { get { return Buffer.ToString(); } }

        /// <summary>The field replaces the range's text; the insertion point follows it.</summary>
        internal Field AddField(Range at, string code)
        {
            string text = "{ " + code + " }";
            Buffer.Remove(at.Start, at.End - at.Start);
            Buffer.Insert(at.Start, text);
            Selection.SetRange(at.Start + text.Length, at.Start + text.Length);
            return new Field(new Range(this, at.Start + 2, at.Start + 2 + code.Length));
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            File.WriteAllText((string)FileName, TextWithFieldCodes);
        }
    }

    public class Selection
    {
        private readonly Document _doc;
        private int _start, _end;
        internal Selection(Document doc) { _doc = doc; }

        /// <summary>A new range over the selection each time, as Word gives.</summary>
        public Range Range { get { return new Range(_doc, _start, _end); } }

        internal void SetRange(int start, int end) { _start = start; _end = end; }
    }

    /// <summary>A span of the document's text.</summary>
    public class Range
    {
        internal readonly Document Doc;
        internal StringBuilder Buffer { get { return Doc.Buffer; } }

        internal Range(Document doc, int start, int end)
        {
            Doc = doc; Start = start; End = end;
        }

        internal int Start { get; set; }
        internal int End { get; set; }
        public Find Find { get { return new Find(this); } }

        /// <summary>The range grows to take in the text.</summary>
        public void InsertAfter(string text)
        {
            Buffer.Insert(End, text);
            End += text.Length;
        }

        public void Select() { Doc.Selection.SetRange(Start, End); }

        /// <summary>Takes the range's text out of the document.</summary>
        public void Cut()
        {
            Buffer.Remove(Start, End - Start);
            End = Start;
            Doc.Selection.SetRange(Start, Start);
        }
    }

    public class Find
    {
        private readonly Range _range;
        internal Find(Range range) { _range = range; }

        /// <summary>Looks for the text within the range; when found, the range becomes the match.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string text = FindText as string;
            if (string.IsNullOrEmpty(text)) return false;
            // A collapsed range (an insertion point) searches on to the end, as Word does.
            int end = _range.End > _range.Start ? _range.End : _range.Buffer.Length;
            int at = _range.Buffer.ToString(_range.Start, end - _range.Start).IndexOf(text, StringComparison.OrdinalIgnoreCase);
            if (at < 0) return false;
            _range.Start += at;
            _range.End = _range.Start + text.Length;
            return true;
        }
    }

    public class Field
    {
        internal Field(Range code) { Code = code; }
        public Range Code { get; private set; }
    }

    public class Fields : IEnumerable
    {
        private readonly Document _doc;
        internal Fields(Document doc) { _doc = doc; }
        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }

        /// <summary>The fields in the order their codes open, an outer field before those in its code.</summary>
        private List<Field> List()
        {
            List<Field> fields = new List<Field>();
            Stack<int> open = new Stack<int>();
            string text = _doc.Buffer.ToString();
            List<KeyValuePair<int, int>> spans = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{' && i + 1 < text.Length && text[i + 1] == ' ') open.Push(i + 2);
                else if (text[i] == '}' && i > 0 && text[i - 1] == ' ' && open.Count > 0) spans.Add(new KeyValuePair<int, int>(open.Pop(), i - 1));
            }
            spans.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (KeyValuePair<int, int> span in spans)
                fields.Add(new Field(new Range(_doc, span.Key, span.Value)));
            return fields;
        }
    }

    public class MailMerge
    {
        internal MailMerge(Document doc) { Fields = new MailMergeFields(doc); }
        public MailMergeFields Fields { get; private set; }
    }

    public class MailMergeFields
    {
        private readonly Document _doc;
        internal MailMergeFields(Document doc) { _doc = doc; }

        public Field Add(Range Range, string Name)
        {
            return _doc.AddField(Range, "MERGEFIELD " + Name);
        }

        public Field AddIf(Range Range, string MergeField, WdMailMergeComparison Comparison, ref object CompareTo,
            ref object TrueAutoText, ref object TrueText, ref object FalseAutoText, ref object FalseText)
        {
            // A blank test compares with nothing: CompareTo is not used.
            string test = Comparison == WdMailMergeComparison.wdMergeIfIsNotBlank ? "<> \"\"" : "= \"" + CompareTo + "\"";
            return _doc.AddField(Range, "IF { MERGEFIELD " + MergeField + " } " + test + " \"" + TrueText + "\" \"" + FalseText + "\"");
        }
    }
}
