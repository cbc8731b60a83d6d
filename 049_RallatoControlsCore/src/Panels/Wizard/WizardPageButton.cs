using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Panels.Wizard
{
    /// <summary>
    /// Represents the wizard page button
    /// </summary>
    public class WizardPageButton : Button
    {
        private const int WM_NCHITTEST = 0x84;
        private const int HTTRANSPARENT = (-1);

        private bool _isPainting;
        private Color _initialBackColor;
        private Color _initialForeColor;
        private bool _isSelected;

        private string _text;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageButton"/> class.
        /// </summary>
        public WizardPageButton()
        {
            ResizeRedraw = true;
            DoubleBuffered = true;
            IsHitTestVisible = true;

            FlatStyle = FlatStyle.Flat;
            Margin = new Padding(0);
            Padding = new Padding(8, 0, 8, 0);
            TextAlign = ContentAlignment.MiddleLeft;

            FlatAppearance.BorderSize = 0;
            BackColor = Color.Transparent;

            SelectedColor = Color.SteelBlue;
            SelectedForeColor = Color.WhiteSmoke;
            DisabledForeColor = Color.LightGray;
        }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        /// <returns>
        /// The text associated with this control.
        /// </returns>
        public override string Text
        {
            // While OnPaint runs, Text reads as empty so the base Button paints only its
            // background and border; the title is then drawn by hand from _text with ellipsis
            // trimming.
            get { return _isPainting ? string.Empty : _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating if this control can fire Click event.
        /// </summary>
        /// <value>
        /// The value indicating if this control can fire Click event.
        /// </value>
        [Browsable( true )]
        [Category( "Layout" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsHitTestVisible { get; set; }

        /// <summary>
        /// Gets or sets the value indicating that this control is selected.
        /// </summary>
        /// <value>
        /// The value indicating that this control is selected.
        /// </value>
        [Browsable( true )]
        [Category( "Appearance" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if ( value && !_isSelected )
                {
                    _initialBackColor = BackColor;
                    if ( Enabled )
                        _initialForeColor = ForeColor;
                }

                _isSelected = value;
                BackColor = value ? SelectedColor : _initialBackColor;
                // Selection beats the disabled state: a selected disabled button shows
                // SelectedForeColor.
                ForeColor = value ? SelectedForeColor : Enabled ? _initialForeColor : DisabledForeColor;
            }
        }

        /// <summary>
        /// Gets or sets the background color when control is selected.
        /// </summary>
        /// <value>
        /// The color of the selected.
        /// </value>
        [Browsable( true )]
        [Category( "Appearance" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Color SelectedColor { get; set; }

        /// <summary>
        /// Gets or sets the foreground color when control is selected.
        /// </summary>
        /// <value>
        /// The color of the selected fore.
        /// </value>
        [Browsable( true )]
        [Category( "Appearance" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Color SelectedForeColor { get; set; }

        /// <summary>
        /// Gets or sets the foreground color when control is disabled
        /// </summary>
        /// <value>
        /// The color of the disabled fore.
        /// </value>
        [Browsable( true )]
        [Category( "Appearance" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Color DisabledForeColor { get; set; }

        /// <summary>
        /// Handles Click events and prevents this button to fire Click event if IsEnabled is set to false.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnClick( EventArgs e )
        {
            // Clicks are raised only when enabled and hit-testable; the message filter in WndProc
            // does not stop Click raised from code or from the keyboard.
            if ( Enabled && IsHitTestVisible )
                base.OnClick( e );
        }

        /// <summary>
        /// Disables default drawing and draws the page title manually.
        /// </summary>
        /// <param name="pevent">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint( PaintEventArgs pevent )
        {
            try
            {
                pevent.Graphics.Clear( SystemColors.Control );

                // The flag is set just before base.OnPaint and cleared in finally, so an exception
                // during drawing cannot leave Text reporting empty.
                _isPainting = true;
                base.OnPaint( pevent );

                using ( var foreBrush = new SolidBrush( ForeColor ) )
                using ( var stringFormat = new StringFormat() )
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                    // The third and fourth arguments are a width and height, yet they get right
                    // and bottom edges; with Padding 8 on a 120-wide button the box runs from x=8
                    // and is 112 wide.
                    var rect = new RectangleF( ClientRectangle.Left + Padding.Left,
                                               ClientRectangle.Top + Padding.Top,
                                               ClientRectangle.Right - Padding.Right,
                                               ClientRectangle.Bottom - Padding.Bottom );
                    pevent.Graphics.DrawString( _text, Font, foreBrush, rect, stringFormat );
                }
            }
            finally
            {
                _isPainting = false;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.EnabledChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnEnabledChanged( EventArgs e )
        {
            base.OnEnabledChanged( e );

            if ( !Enabled && !IsSelected )
                _initialForeColor = ForeColor;

            // Same priority as IsSelected: selected, then enabled original color, then disabled
            // color.
            ForeColor = IsSelected ? SelectedForeColor : Enabled ? _initialForeColor : DisabledForeColor;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.CreateControl"/> event.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Colors are captured once the handle exists, so designer-set values win over the
            // constructor defaults; colors shown while selected or disabled are not captured, and
            // the colors seen on entering those states are kept instead.
            if ( !IsSelected )
                _initialBackColor = BackColor;
            if ( !IsSelected && Enabled )
                _initialForeColor = ForeColor;
        }

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="message">The Windows <see cref="T:System.Windows.Forms.Message"/> to process.</param>
        protected override void WndProc( ref Message message )
        {
            // When hit testing is off, reporting HTTRANSPARENT passes mouse input on to the window
            // underneath, so the button never sees the press.
            if ( !IsHitTestVisible && message.Msg == WM_NCHITTEST )
            {
                message.Result = new IntPtr( HTTRANSPARENT );
                return;
            }

            base.WndProc( ref message );
        }
    }
}
