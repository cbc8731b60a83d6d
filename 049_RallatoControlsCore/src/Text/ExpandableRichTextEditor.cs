/*
 * Rearranges the base rich text editor inside an ExpanderPanel. The tool strip goes into the
 * panel's header and the rich text box into its body. The editor's own label is dropped, and the
 * panel's caption takes its place. The expander's state event, expanded flag, caption and
 * alignment settings are exposed as members of the editor, each passing straight through to the
 * panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Core.Panels;

namespace Rallato.Controls.Core.Text
{
    /// <summary>
    /// Tool strip renderer that draws everything as the system renderer does except the border.
    /// </summary>
    public class RichTextEditorToolStripSystemRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// Left empty so no border is painted around the tool strip in the header.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

    public class ExpandableRichTextEditor : RichTextEditor
    {
        private readonly ExpanderPanel _expander;

        public ExpandableRichTextEditor()
        {
            _expander = new ExpanderPanel();

            // Detaches the base editor's children before reparenting them. MainLabel is never
            // re-added, so LabelText is shown through the expander's caption.
            Controls.Remove(MainLabel);
            Controls.Remove(MainRichTextBox);
            Controls.Remove(MainToolStrip);

            _expander.HeaderContent.Controls.Add(MainToolStrip);
            _expander.Content.Controls.Add(MainRichTextBox);
            // Configures the panel's header so the tool strip collapses with the body, with the
            // icon top-left and before the left-aligned caption.
            _expander.IsChildControl = true;
            _expander.CollapseHeaderContent = true;
            _expander.IconAlign = ContentAlignment.TopLeft;
            _expander.TextImageRelation = TextImageRelation.ImageBeforeText;
            _expander.TextAlign = ContentAlignment.MiddleLeft;

            // Fills the panel's body and header so both parts track the panel's size.
            MainRichTextBox.Dock = DockStyle.Fill;
            MainToolStrip.Margin = new Padding(0);
            MainToolStrip.Dock = DockStyle.Fill;
            MainToolStrip.AutoSize = true;
            // Swaps in the border-less renderer so the strip blends into the panel header.
            MainToolStrip.Renderer = new RichTextEditorToolStripSystemRenderer();
            DoubleBuffered = true;

            // Added last, after the panel's content and settings are in place.
            Controls.Add(_expander);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler StateChanged
        {
            // Subscribing adds the handler to the expander's own event, so it fires on the panel's
            // state changes.
            add => _expander.StateChanged += value;
            remove => _expander.StateChanged -= value;
        }

        [Browsable(true)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsExpaneded
        {
            get => _expander.IsExpanded;
            set => _expander.IsExpanded = value;
        }

        [Category("Appearance")]
        [DefaultValue("&Note : ")]
        public override string LabelText
        {
            // Caption text lives only on the expander. The setter writes it only when it differs.
            get => _expander.Text;
            set
            {
                if (value != _expander.Text)
                {
                    _expander.Text = value;
                }
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(ContentAlignment.TopLeft)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment IconAlign
        {
            get => _expander.IconAlign;
            set => _expander.IconAlign = value;
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TextAlign
        {
            get => _expander.TextAlign;
            set => _expander.TextAlign = value;
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(TextImageRelation.ImageBeforeText)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TextImageRelation TextImageRelation
        {
            get => _expander.TextImageRelation;
            set => _expander.TextImageRelation = value;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Sizes the panel to the editor once, when the control loads.
            if (_expander != null)
                _expander.Size = Size;
        }
    }
}
