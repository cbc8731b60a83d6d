using System;
using System.Drawing;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Utility;

namespace Automator.Dialogs
{
    /// <summary>
    /// Shows the 2D diagnostics of the selected teeth one at a time. Left and right arrows (or the
    /// wheel) step through Metadata; a double click opens the full diagnostic dialog, Enter loads
    /// the asset in its imaging software, and F11 asks the host to toggle the size.
    /// </summary>
    public class PeekDialog : Form
    {
        public ConnectorManager ConnectorManager { get; set; }
        public ConnectorMetadata[] Metadata { get; set; }
        public int MetadataIndex { get; private set; }
        public ConnectorDiagnostic Diagnostic { get; set; }

        public event EventHandler DiagnosticRequested;
        public event EventHandler<ConnectorMetadata> DiagnosticDialogRequested;
        public event EventHandler<ConnectorMetadata> AssetLoadRequested;
        public event EventHandler ResizeRequested;

        int[] _toothNumbers = new int[0];

        public PeekDialog()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(44, 44, 44);
            ForeColor = Color.White;
            KeyPreview = true;
            DoubleBuffered = true;
            ShowInTaskbar = false;
        }

        public void InitializeDialog(int[] toothNumbers)
        {
            _toothNumbers = toothNumbers ?? new int[0];
            MetadataIndex = 0;
            Diagnostic = null;
            UpdateTitle();
        }

        void UpdateTitle()
        {
            int count = Metadata?.Length ?? 0;
            Text = Properties.Resources.StringPeekFor + " " + ToothUtility.GetStringForTeeth(_toothNumbers, false) +
                (count == 0 ? string.Empty : $" ({MetadataIndex + 1}/{count})");
        }

        /// <summary>
        /// Moves to the next or previous asset, wrapping around, and asks for its diagnostic.
        /// </summary>
        void Step(int delta)
        {
            if (Metadata == null || Metadata.Length < 2)
            {
                return;
            }
            MetadataIndex = (MetadataIndex + delta + Metadata.Length) % Metadata.Length;
            Diagnostic = null;
            UpdateTitle();
            DiagnosticRequested?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        ConnectorMetadata Current => Metadata != null && Metadata.Length > 0 ? Metadata[MetadataIndex] : null;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left: Step(-1); break;
                case Keys.Right: Step(1); break;
                case Keys.Escape: Close(); break;
                case Keys.F11: ResizeRequested?.Invoke(this, EventArgs.Empty); break;
                case Keys.Enter:
                    if (Current != null) AssetLoadRequested?.Invoke(this, Current);
                    break;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Step(e.Delta > 0 ? -1 : 1);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Current != null)
            {
                DiagnosticDialogRequested?.Invoke(this, Current);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Bitmap image = Diagnostic?.DiagnosticImage;
            string message = Current == null ? Properties.Resources.StringNoImages : image == null ? Properties.Resources.StringLoading : null;
            if (message != null)
            {
                TextRenderer.DrawText(e.Graphics, message, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            // The image is fitted into the window keeping its aspect ratio.
            float scale = Math.Min((float) ClientSize.Width / image.Width, (float) ClientSize.Height / image.Height);
            var size = new SizeF(image.Width * scale, image.Height * scale);
            e.Graphics.DrawImage(image, (ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height);
        }
    }
}
