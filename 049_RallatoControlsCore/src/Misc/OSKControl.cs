/*
 * Draws a clickable on-screen keyboard inside a user control and types into whichever window last
 * had focus. Each paint lays out the show/hide strip and, when the keyboard is shown, four ten-key
 * rows plus a caps/space/backspace row, storing each key's rectangle on its placeholder. Mouse-up
 * then hit-tests those stored rectangles and sends the key through SendKeys. WndProc keeps the
 * control from taking focus by swallowing WM_SETFOCUS and remembering the window that lost it, and
 * mouse-up hands focus back there before typing. The shown/hidden state is saved and restored
 * through the settings engine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Rallato.Common.WinInvoke;
using Rallato.Controls.Core.Properties;
using Rallato.SettingsEngine;

namespace Rallato.Controls.Core.Misc
{
    public partial class OSKControl : UserControl, ISettingEngineAware
    {
        #region Internal types

        /// <summary>
        /// Pairs a key's lower and upper caption with the hit rectangle written by the last paint;
        /// the rectangle stays empty until the key has been drawn once.
        /// </summary>
        private class ButtonPlaceHolder
        {
            public ButtonPlaceHolder(char c)
            {
                Character = c.ToString();
                UpperCharacter = Char.ToUpper(c).ToString();
            }

            /// <summary>
            /// Multi-character captions are upper-cased whole, so "caps" becomes "CAPS", which is
            /// what gets drawn while caps lock is on.
            /// </summary>
            public ButtonPlaceHolder(string c)
            {
                Character = c;
                UpperCharacter = c.ToUpper();
            }

            public string Character { get; set; }
            public string UpperCharacter { get; set; }
            public Rectangle Rect { get; set; }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Rows and columns set the divisors for key size; every generated row must hold at least
        /// NUMBER_COLUMNS keys because DrawButtonRow indexes that many.
        /// </summary>
        private const int NUMBER_ROWS = 5;
        private const int NUMBER_COLUMNS = 10;

        /// <summary>
        /// MARGIN_BUFFER separates keys from each other and from the edges, SPACING_BUFFER marks
        /// the wider gaps between key halves and row groups, and ICON_DIM is the square size of the
        /// toggle icon in pixels.
        /// </summary>
        private const int MARGIN_BUFFER = 3;
        private const int SPACING_BUFFER = 9;
        private const int ICON_DIM = 22;

        #endregion

        #region Private data

        /// <summary>
        /// Each list is built once in the constructor; afterwards only the Rect values change,
        /// rewritten on every paint.
        /// </summary>
        private List<ButtonPlaceHolder> _showOSKLine;
        private List<ButtonPlaceHolder> _numberLine;
        private List<ButtonPlaceHolder> _qwertLine;
        private List<ButtonPlaceHolder> _asdfgLine;
        private List<ButtonPlaceHolder> _zxcvbLine;
        private List<ButtonPlaceHolder> _bottomLine;

        /// <summary>
        /// Starts true, so the keyboard first draws and types upper-case letters.
        /// </summary>
        private bool CapsLockOn { get; set; } = true;
        /// <summary>
        /// Handle of the window that lost focus to this control, or zero when none is pending; set
        /// by WndProc and cleared by OSKControl_MouseUp.
        /// </summary>
        private IntPtr _restoreWind = IntPtr.Zero;
      #endregion

        public OSKControl()
        {
            // The key lists are built before designer setup so that any paint or mouse event after
            // construction finds them.
            PopulateButtonList();
            InitializeComponent();
        }

        #region Public data

        [System.ComponentModel.Description( "This event will be triggered when the state of the oskcheck box changes." )]
        public event EventHandler ShowOSKChangedEvent;

        /// <summary>
        /// Plain auto-property: setting it from code neither repaints nor raises
        /// ShowOSKChangedEvent; only the toggle click does both.
        /// </summary>
        public bool ShowOSK { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Focus is handed back before any key is sent so the keystroke lands in the restored
        /// window; with no remembered window a Tab moves focus on instead. This runs on every
        /// mouse-up, even one that hits no key.
        /// </summary>
        private void OSKControl_MouseUp( object sender, MouseEventArgs e )
        {
            // Send the saved off window the focus
            if ( _restoreWind != IntPtr.Zero )
            {
                User32.SetFocus( _restoreWind );
                _restoreWind = IntPtr.Zero;
            }
            else
            {
                SendKeys.Send( "{Tab}" );
            }

            // The toggle is tested first and the bottom row last; the first line that holds the
            // click wins, and a hidden keyboard reacts only to its toggle.
            bool buttonPressed = HandleHideShowOSKPress(e);
            if (!ShowOSK)
            {
                return;
            }
            if (!buttonPressed)
            {
                buttonPressed = CheckLineForButtonPress(e, _numberLine);
            }

            if (!buttonPressed)
            {
                buttonPressed = CheckLineForButtonPress(e, _qwertLine);
            }

            if (!buttonPressed)
            {
                buttonPressed = CheckLineForButtonPress(e, _asdfgLine);
            }

            if (!buttonPressed)
            {
                buttonPressed = CheckLineForButtonPress(e, _zxcvbLine);
            }

            if (!buttonPressed)
            {
                // The bottom-row handler returns no result, so this is the last check.
                HandleButtomLineButtonPress(e);
            }
        }

        // Handling the last button press
        // One button is a caps lock 
        // Another one is a space
        // The final one is a backspace
        private void HandleButtomLineButtonPress(MouseEventArgs e)
        {
            // Indexes 0, 1 and 2 are caps, space and backspace as built in PopulateButtonList; a
            // click outside all three does nothing.
            if (_bottomLine[0].Rect.Contains(e.Location))
            {
                // Caps Lock
                CapsLockOn = !CapsLockOn;
                // Caps lock only changes the captions, so the whole control repaints to show them.
                Invalidate( true );
            }
            else if ( _bottomLine[1].Rect.Contains( e.Location ) )
            {
                // Space
                SendKeys.Send( _bottomLine[1].Character );
            }
            else if ( _bottomLine[2].Rect.Contains( e.Location ) )
            {
                // Backspace
                SendKeys.Send( @"{BACKSPACE}" );
            }
        }

        /// <summary>
        /// Tests against the rectangle recorded by DrawShowHideOSK; in the designer the toggle and
        /// repaint still happen but the change event is not raised.
        /// </summary>
        private bool HandleHideShowOSKPress( MouseEventArgs e )
        {
            if (_showOSKLine[0].Rect.Contains(e.Location))
            {
                ShowOSK = !ShowOSK;
                Invalidate(true);

                if ( !DesignMode )
                {
                    ShowOSKChangedEvent?.Invoke(this, new EventArgs());
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the first key in the row whose rectangle holds the click, upper-case while caps
        /// lock is on; keys are laid out without overlap, so at most one matches.
        /// </summary>
        private bool CheckLineForButtonPress(MouseEventArgs e, List<ButtonPlaceHolder> data)
        {
            foreach (var holder in data)
            {
                if (holder.Rect.Contains(e.Location))
                {
                    if (!CapsLockOn)
                    {
                        SendKeys.Send( holder.Character );
                    }
                    else
                    {
                        SendKeys.Send( holder.UpperCharacter );
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// WM_SETFOCUS (0x7) never reaches the base class, so the control does not take focus; its
        /// wParam is the window losing focus, kept only when none is stored yet so later messages
        /// don't overwrite the first.
        /// </summary>
        protected override void WndProc( ref Message m )
        {
            const int WM_SETFOCUS = 0x7;

            if ( m.Msg != WM_SETFOCUS )
            {
                base.WndProc( ref m );
                return;
            }

            // Ignore this message because we want to focus on something else
            if ( _restoreWind == IntPtr.Zero )
            {
                _restoreWind = m.WParam;
            }
        }

        /// <summary>
        /// Key sizes come from Width and Height at paint time, so any resize must repaint.
        /// </summary>
        private void OSKControl_SizeChanged( object sender, EventArgs e )
        {
            Invalidate( true );
        }
        #endregion

        #region Painting
        /// <summary>
        /// All hit rectangles are refreshed here; while hidden, key rectangles keep their last
        /// values, but mouse-up returns before testing them.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );

            // Always draw the Show or Hide keyboard
            DrawShowHideOSK(e);

            // If we are showing the keyboard then draw the keys
            if (ShowOSK)
            {
                DrawButtons(e);
            }
        }

        /// <summary>
        /// Draws caption then icon on one line at the top-left margin, placing the icon
        /// SPACING_BUFFER past the measured text width.
        /// </summary>
        private void DrawShowHideOSK(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Where to draw the button
            int xpos = MARGIN_BUFFER;;
            int ypos = MARGIN_BUFFER;

            // What icon to draw
            string text = ShowOSK ? "Hide On Screen Keyboard" : "Show On Screen Keyboard";
            Bitmap icon = ShowOSK ? Resources.DetailsCollapse : Resources.DetailsExpanded;

            g.DrawString( text, SystemFonts.DialogFont, SystemBrushes.ActiveCaptionText, xpos, ypos );
            xpos += (int)g.MeasureString( text, SystemFonts.DialogFont ).Width + SPACING_BUFFER;
            g.DrawImage( icon, xpos, ypos, ICON_DIM, ICON_DIM );

            // This is the only place the toggle's hit area is set; it starts at the margin and
            // reaches past the icon.
            _showOSKLine[0].Rect = new Rectangle(MARGIN_BUFFER, MARGIN_BUFFER, xpos + ICON_DIM, ICON_DIM);
        }

        private void DrawButtons( PaintEventArgs e )
        {
            // Key rows start 28 pixels down, below the toggle strip.
            int START_BUTTON_Y = 28;

            // Width left after the margins and the middle gap is split over ten columns, floored
            // so the result stays positive: at Width 298, (298 - 39) / 10 = 25 pixels per key.
            // Height is split over five rows the same way: at Height 150, (150 - 52) / 5 = 19.
            int buttonWidth = System.Math.Max( Width - (MARGIN_BUFFER + (MARGIN_BUFFER * 9) + SPACING_BUFFER), NUMBER_COLUMNS ) / NUMBER_COLUMNS;
            int buttonHeight = System.Math.Max( Height - (START_BUTTON_Y + SPACING_BUFFER + (MARGIN_BUFFER * 5)), NUMBER_COLUMNS ) / NUMBER_ROWS;

            Graphics g = e.Graphics;

            StringFormat sf = new StringFormat
                              {
                                  Alignment = StringAlignment.Center,
                                  LineAlignment = StringAlignment.Center
                              };

            // Draw number line
            DrawButtonRow( ref _numberLine, g, START_BUTTON_Y, buttonWidth, buttonHeight, sf );
            // Gaps below rows: SPACING_BUFFER after the numbers and before the bottom row,
            // MARGIN_BUFFER between the letter rows.
            START_BUTTON_Y += buttonHeight + SPACING_BUFFER;

            // Draw qwert. line
            DrawButtonRow( ref _qwertLine, g, START_BUTTON_Y, buttonWidth, buttonHeight, sf );
            START_BUTTON_Y += buttonHeight + MARGIN_BUFFER;

            // Draw asdfg line
            DrawButtonRow( ref _asdfgLine, g, START_BUTTON_Y, buttonWidth, buttonHeight, sf );
            START_BUTTON_Y += buttonHeight + MARGIN_BUFFER;

            // Draw zxcvb line
            DrawButtonRow( ref _zxcvbLine, g, START_BUTTON_Y, buttonWidth, buttonHeight, sf );
            START_BUTTON_Y += buttonHeight + SPACING_BUFFER;

            DrawBottomButtons( g, START_BUTTON_Y, buttonHeight, sf );
        }

        /// <summary>
        /// The space bar takes half the control's width, and caps and backspace share what remains
        /// after two margins and two gaps. At Width 298: space 149, side keys (298 - 173) / 2 = 62,
        /// placed at x 3, 74 and 232.
        /// </summary>
        private void DrawBottomButtons( Graphics graphics, int ypos, int buttonHeight, StringFormat stringFormat )
        {
            // First button is to toggle Caps lock
            int spaceButtonWith = this.Width / 2;
            int buttonWidth = System.Math.Max(this.Width - (spaceButtonWith + (MARGIN_BUFFER * 2) + (SPACING_BUFFER * 2)), NUMBER_COLUMNS) / 2;
            int xpos = MARGIN_BUFFER;
            var bpHolder = _bottomLine[0];
            DrawButton( graphics, xpos, ypos, buttonWidth, buttonHeight, ref bpHolder, stringFormat );

            // Second button is a space bar
            xpos = xpos + SPACING_BUFFER + buttonWidth;
            bpHolder = _bottomLine[1];
            DrawButton(graphics, xpos, ypos, spaceButtonWith, buttonHeight, ref bpHolder, stringFormat);

            // Third button is a back space
            xpos = xpos + SPACING_BUFFER + spaceButtonWith;
            bpHolder = _bottomLine[2];
            DrawButton(graphics, xpos, ypos, buttonWidth, buttonHeight, ref bpHolder, stringFormat);
        }

        /// <summary>
        /// ButtonPlaceHolder is a class, so writing Rect here updates the instance held in the row
        /// list, which later hit tests read. The second rectangle, one pixel smaller, gives the
        /// shaded edge.
        /// </summary>
        private void DrawButton( Graphics graphics, int xpos, int ypos, int buttonWidth, int buttonHeight, ref ButtonPlaceHolder bpHolder, StringFormat stringFormat )
        {
            bpHolder.Rect = new Rectangle( xpos, ypos, buttonWidth, buttonHeight );

            // Draw button border
            graphics.DrawRectangle( SystemPens.ActiveBorder, bpHolder.Rect );

            // Draw button shading
            graphics.DrawRectangle( SystemPens.ButtonShadow, new Rectangle( xpos, ypos, buttonWidth - 1, buttonHeight - 1 ) );

            // Draw Text
            if (CapsLockOn)
            {
                graphics.DrawString( bpHolder.UpperCharacter, SystemFonts.DialogFont, SystemBrushes.ActiveCaptionText, bpHolder.Rect, stringFormat );
            }
            else
            {
                graphics.DrawString( bpHolder.Character, SystemFonts.DialogFont, SystemBrushes.ActiveCaptionText, bpHolder.Rect, stringFormat );
            }
        }

        /// <summary>
        /// Lays ten keys left to right, MARGIN_BUFFER apart, adding SPACING_BUFFER after the fifth
        /// to split the row into two halves.
        /// </summary>
        private void DrawButtonRow( ref List<ButtonPlaceHolder> rowData, Graphics graphics, int ypos, int buttonWidth, int buttonHeight, StringFormat stringFormat )
        {
            const int FIFTH_BUTTON_INDEX = 4;

            int xpos = MARGIN_BUFFER;

            for ( int i = 0; i < NUMBER_COLUMNS; ++i )
            {
                var bpHolder = rowData[i];
                DrawButton( graphics, xpos, ypos, buttonWidth, buttonHeight, ref bpHolder, stringFormat );
                xpos += buttonWidth + MARGIN_BUFFER;

                // Extra space between the 5th and 6th buttons
                if ( i == FIFTH_BUTTON_INDEX )
                {
                    xpos += SPACING_BUFFER;
                }
            }
        }
        #endregion

        #region ISettingEngineAware
        /// <summary>
        /// Only the shown/hidden state is persisted, under the key "ShowOSK".
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();

            settings.AddItem( "ShowOSK", ShowOSK, false );

            return settings;
        }

        /// <summary>
        /// A missing "ShowOSK" entry leaves the current value; a restored value is neither
        /// repainted nor announced here.
        /// </summary>
        public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
        {
            bool showOSK = false;

            if ( settings.TryGetItem( "ShowOSK", ref showOSK ) )
            {
                ShowOSK = showOSK;
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Each letter row string holds exactly ten characters to match NUMBER_COLUMNS. The toggle
        /// entry's caption is never drawn; only its Rect is used.
        /// </summary>
        private void PopulateButtonList()
        {
            _numberLine = GenerateFromString( "1234567890" );
            _qwertLine = GenerateFromString( "qwertyuiop" );
            _asdfgLine = GenerateFromString( @"asdfghjkl'" );
            _zxcvbLine = GenerateFromString( @"zxcvbnm,.-" );
            _bottomLine = new List<ButtonPlaceHolder>
                          {
                              new ButtonPlaceHolder( @"caps" ),
                              new ButtonPlaceHolder( ' ' ),
                              new ButtonPlaceHolder( @"bksp" )
                          };
            _showOSKLine = new List<ButtonPlaceHolder>
                           {
                               new ButtonPlaceHolder( @"Hide/Show Keyboard" )
                           };
        }

        /// <summary>
        /// One placeholder per character, in string order, which is also the left-to-right drawing
        /// order.
        /// </summary>
        private List<ButtonPlaceHolder> GenerateFromString( string line )
        {
            var buttons = new List<ButtonPlaceHolder>();

            foreach ( var c in line )
            {
                buttons.Add(new ButtonPlaceHolder(c));
            }

            return buttons;
        }
        #endregion
    }
}
