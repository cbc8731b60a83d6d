/*
 * A read-only RichTextBox that behaves like a label. It takes no tab stop and shows no caret when
 * not selectable, can grow to fit its text, can take its parent's background, can draw a solid
 * border, and can mark chosen words with a highlight font and color. Formatting is pushed to the
 * native rich edit control through window messages: line spacing is sent as paragraph formatting
 * and reapplied to all text after every text change, and TextMargin sets the formatting rectangle.
 * Several helpers work by changing the selection, so Highlight saves and restores the caret.
 * Setters that send messages use Handle, which creates the native window if it does not exist yet.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Rallato.Common.WinInvoke;

namespace Rallato.Controls.Core.Text
{
    [Designer(typeof(RichTextLabelDesigner))]
    public class RichTextLabel : RichTextBox
    {
        private Color _borderColor;
        /// <summary>
        /// Default value sent as PARAFORMAT2.dyLineSpacing; it is also the designer default for
        /// LineSpacing.
        /// </summary>
        private const int DefaultLineSpacing = 230;
        /// <summary>
        /// CreateParams ORs this into the extended window style while UseTransparentBackground is
        /// on.
        /// </summary>
        private const int WindowTransparentStyleValue = 0x20;
        private int _lineSpacing;
        private bool _useTransparentBackground;
        private bool _useParentBackground;
        private bool _drawCustomBorder;
        private Margins _textMargin;


        /// <summary>
        /// Guards ResizeToText against re-entry, because changing Width and Height inside it can
        /// raise another contents resize.
        /// </summary>
        private bool _resizing;

        /// <summary>
        /// The order matters. UseTransparentBackground is set before LineSpacing, whose setter
        /// sends a message through Handle and so creates the window with the style already chosen.
        /// HighlightColor starts equal to ForeColor, which lets the ForeColor setter keep the two
        /// in step.
        /// </summary>
        public RichTextLabel()
        {
            TabStop = false;
            Selectable = false;
            Autosize = true;
            ReadOnly = true;
            UseTransparentBackground = false;
            UseParentBackground = true;
            HighlightStyle = FontStyle.Bold;
            BorderStyle = BorderStyle.None;
            Cursor = Cursors.Default;
            BorderColor = SystemColors.ActiveBorder;
            HighlightColor = ForeColor;
            LineSpacing = DefaultLineSpacing;
            TextMargin = new Margins(0, 0, 0, 0);
        }

        [DefaultValue(DefaultLineSpacing)]
        [Category("Appearance")]
        public int LineSpacing
        {
            get { return _lineSpacing; }
            set
            {
                _lineSpacing = value;
                SetLineSpacing(value);
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool Selectable { get; set; }

        [DefaultValue(true)]
        [Category("Layout")]
        public bool Autosize { get; set; }

        [DefaultValue(false)]
        [Category("Appearance")]
        public bool UseTransparentBackground
        {
            get { return _useTransparentBackground; }
            set
            {
                _useTransparentBackground = value;
                // UpdateStyles makes WinForms read CreateParams again, where the transparent bit
                // is added or left out.
                UpdateStyles();
            }
        }

        [DefaultValue(true)]
        [Category("Appearance")]
        public bool UseParentBackground
        {
            get { return _useParentBackground; }
            set
            {
                _useParentBackground = value;
                // The color is copied only while this is on. Turning it off keeps the last copied
                // BackColor.
                ApplyParentBackground();
            }
        }

        [DefaultValue(FontStyle.Bold)]
        [Category("Behavior")]
        public FontStyle HighlightStyle { get; set; }

        [Category("Behavior")]
        public Color HighlightColor { get; set; }

        [Browsable(true)]
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool DrawCustomBorder
        {
            get { return _drawCustomBorder; }
            set
            {
                _drawCustomBorder = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Layout")]
        public Margins TextMargin
        {
            get
            {
                return _textMargin;
            }
            set
            {
                _textMargin = value;
                // A null margin is stored, but SetTextMargin returns early, so the previous
                // formatting rectangle stays in effect.
                SetTextMargin(value);
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // A highlight color that still matches the old foreground follows the new one.
                // Example: both Black, set Red, and both become Red. If HighlightColor is Blue,
                // setting Red leaves it Blue.
                if (HighlightColor == ForeColor)
                {
                    HighlightColor = value;
                }

                base.ForeColor = value;
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
                // Applies the stored spacing to the new text; this leaves the whole text selected.
                SetLineSpacing(LineSpacing);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                if (UseTransparentBackground)
                {
                    var parameters = base.CreateParams;
                    parameters.ExStyle |= WindowTransparentStyleValue;
                    return parameters;
                }

                return base.CreateParams;
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Covers every text change, not only those made through the Text setter, so all
            // paragraphs keep one spacing.
            SetLineSpacing(_lineSpacing);
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            // Takes the new container's BackColor when the control is moved to another parent.
            ApplyParentBackground();
        }

        protected override void OnParentBackColorChanged(System.EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            ApplyParentBackground();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The mouse is captured only while the pointer is inside. Because of the capture, a
            // move outside still arrives here and releases it.
            if (!ClientRectangle.Contains(e.Location))
            {
                Capture = false;
                return;
            }

            if (!Capture)
            {
                Capture = true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // WM_SETFOCUS is rewritten to WM_KILLFOCUS before the base control sees it, so a
            // non-selectable label does not show a caret.
            const int setfocus = 0x0007;
            //Hide caret when focused
            if ((m.Msg == setfocus) && !Selectable)
            {
                m.Msg = 0x0008;

            }

            const int WM_PAINT = 0xF;
            // After the native paint, OnPaint runs again on a Graphics made from the window
            // handle, so the custom border is drawn over what the rich edit control painted.
            if (m.Msg == WM_PAINT)
            {
                Invalidate();
                base.WndProc(ref m);
                using (var g = Graphics.FromHwnd(Handle))
                {
                    OnPaint(new PaintEventArgs(g, ClientRectangle));
                }

                return;
            }

            base.WndProc(ref m);
        }

        protected override void OnContentsResized(ContentsResizedEventArgs e)
        {
            base.OnContentsResized(e);
            ResizeToText(e.NewRectangle);
        }

        void ResizeToText(Rectangle textSize)
        {
            if (_resizing)
            {
                return;
            }

            try
            {
                _resizing = true;

                // Example with TextMargin 2 on every side: text 100×20 gives Width 100+4+4 = 108
                // and Height 20+4+4 = 28. A null TextMargin counts as 0.
                if (Autosize)
                {
                    var oldHeight = Height;

                    SuspendLayout();

                    Width = textSize.Width + (TextMargin?.Left ?? 0) * 2 + (TextMargin?.Right ?? 0) * 2;
                    Height = textSize.Height + (TextMargin?.Top ?? 0) * 2 + (TextMargin?.Bottom ?? 0) * 2;

                    // The control grows upward and keeps its bottom edge: old Height 20, new 28,
                    // Top 100 becomes 92. A Top of 0 or less is set to the control's own
                    // Margin.Top.
                    Top -= Height - oldHeight;
                    if (Top <= 0)
                    {
                        Top = Margin.Top;
                    }

                    ResumeLayout(true);
                }
            }
            finally
            {
                // Runs even if a size setter throws, so later resizes are not blocked for good.
                _resizing = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after base painting, inside the client rectangle.
            if (DrawCustomBorder)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
            }
        }

        public void Highlight(params string[] toHighlight)
        {
            // Formatting is applied through the selection, so the caret is remembered here and put
            // back with an empty selection at the end.
            var savedSelectionStart = SelectionStart;
            // Earlier highlights are cleared first, so each call replaces what was highlighted
            // rather than adding to it.
            ResetAllHighlights();
            // Null, empty and whitespace-only terms are skipped, because an empty term would match
            // at every index.
            var nonEmptyHighlightTexts = toHighlight.Where(w => !string.IsNullOrWhiteSpace(w));
            foreach (var highlightText in nonEmptyHighlightTexts)
            {
                int index = 0;
                int foundIndex;
                // The search ignores case and does not overlap. Each search starts after the
                // previous match, so "aa" in "aaaa" is found at 0 and 2 only.
                while ((foundIndex = Text.IndexOf(highlightText, index, System.StringComparison.OrdinalIgnoreCase)) != -1)
                {
                    Select(foundIndex, highlightText.Length);
                    // The control's base style is combined with HighlightStyle, e.g. an Italic
                    // base with Bold gives Bold Italic. The new font is built from Font, not from
                    // the existing run.
                    SelectionFont = new Font(Font, Font.Style | HighlightStyle);

                    Select(foundIndex, highlightText.Length);
                    SelectionColor = HighlightColor;

                    index = foundIndex + highlightText.Length;
                }
            }

            SelectionStart = savedSelectionStart;
            SelectionLength = 0;
        }

        public void ResetAllHighlights()
        {
            // Returns all text to ForeColor and Font. This removes highlights and any other
            // formatting applied to parts of the text.
            SelectAll();
            SelectionColor = ForeColor;
            SelectionFont = Font;
            SelectionStart = 0;
            SelectionLength = 0;
        }

        void SetLineSpacing(int lineSpacing)
        {
            // Paragraph formatting applies to the selection, so selecting all spreads the spacing
            // over every paragraph.
            SelectAll();

            var format = new User32.PARAFORMAT2();
            // cbSize is the marshaled size of the struct. dwMask limits the change to line
            // spacing, so other paragraph settings stay as they are.
            format.cbSize = Marshal.SizeOf(format);
            format.dwMask = (uint)User32.RTFParagraphStuff.PFM_LINESPACING;
            format.dyLineSpacing = lineSpacing;
            format.bLineSpacingRule = 4;
            User32.SendMessage(Handle, (int)EditMessageTypes.EM_SETPARAFORMAT, 1, ref format);
        }

        void ApplyParentBackground()
        {
            // With no parent yet, nothing changes; OnParentChanged applies the color once a parent
            // is set.
            if (_useParentBackground && Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }

        private void SetTextMargin(Margins padding)
        {
            if (padding == null)
            {
                return;
            }

            // Margins is a class, so the null check above keeps the field access from failing.
            SetPadding(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }

        private void SetPadding(int left, int top, int right, int bottom)
        {
            var currentRect = ClientRectangle;

            // The formatting rectangle is moved in from the client area, e.g. width 200 with left
            // 5 and right 5 becomes width 190 starting at x 5.
            var newRect = new Rectangle(left, top, currentRect.Width - left - right, currentRect.Height - top - bottom);

            SuspendLayout();
            // This sets the padding for the text-formatting rectangle, effectively creating a padding/margin for all text in the control
            SetFormattingRect(newRect);
            ResumeLayout(false);
        }

        private void SetFormattingRect(Rectangle rectangle)
        {
            int EM_SETRECT = 0x00B3;
            // The rectangle is passed by reference, with wParam 0.
            User32.SendMessage(Handle, EM_SETRECT, 0, ref rectangle);
        }

        private Rectangle GetFormattingRect()
        {
            int EM_GETRECT = 0x00B2;
            var rect = new Rectangle();
            // The control writes the rectangle back into rect through the reference.
            User32.SendMessage(Handle, EM_GETRECT, 0, ref rect);
            return rect;
        }
    }
}
