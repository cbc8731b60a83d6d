/*
 * Draws a flat, image-only button itself instead of using Button's painting. A private
 * PushButtonState field records Normal, Hot, Pressed or Disabled; the mouse, focus and Enabled
 * members set it and call Invalidate, and OnPaint chooses a background shade and image rectangle
 * from it. The image fills the largest centred square of the client area, inset by a tenth on each
 * side while pressed. Appearance properties a designer could change are hidden, and their setters
 * ignore values, so subclasses only need to supply Image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace Rallato.Controls.Core.Buttons
{
    public class BaseFlatButton : Button
    {
        #region Data Members
        PushButtonState _state = PushButtonState.Normal;
        private Rectangle clickRectangle;
        #endregion Data Members

        #region Constructors
        /// <summary>
        /// MinimumSize is written on the base because this class's own MinimumSize setter discards
        /// values; the result is a floor of 24 by 24 pixels.
        /// </summary>
        public BaseFlatButton()
        {
            base.MinimumSize = new Size(24, 24);
            this.Margin = new Padding(0, 0, 0, 0);
        }
        #endregion Constructors

        #region Properties

        public override string Text { get => base.Text; set => base.Text = value; }

        /// <summary>
        /// Hides Button.Enabled, so only assignments through a BaseFlatButton-typed reference reach
        /// this setter and move _state to Disabled or back to Normal. A Control or Button reference
        /// sets the base property and leaves _state as it was.
        /// </summary>
        public new bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                _state = value ? PushButtonState.Normal : PushButtonState.Disabled;
                Invalidate();
            }
        }

        /// <summary>
        /// This member and the ones below return the base value but ignore assignment, so designer
        /// or code settings for flat style, size limits, font and fore colour have no effect.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public new FlatButtonAppearance FlatAppearance => base.FlatAppearance;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public override Size MaximumSize { get => base.MaximumSize; set { } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public new FlatStyle FlatStyle { get => base.FlatStyle; set { } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public override Size MinimumSize { get => base.MinimumSize; set { } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public override Font Font { get => base.Font; set { } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public override Color ForeColor { get => base.ForeColor; set { } }

        /// <summary>
        /// Always reports MiddleCenter, whatever the base holds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Obsolete("This value shouldn't ever be manually set.")]
        public override System.Drawing.ContentAlignment TextAlign { get => System.Drawing.ContentAlignment.MiddleCenter; set { } }

        /// <summary>
        /// A separate property from Button.Image, which is never set here. OnPaint passes this one
        /// to DrawImage in every branch, so it must be non-null by the first paint; the subclasses
        /// set it in their constructors.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image Image { get; set; }

        #endregion Properties

        #region Methods
        public void ManuallySetImage(Image setMe)
        {
            Image = setMe;
        }

        #region Private Methods
        /// <summary>
        /// The largest square that fits the client area, centred along the longer side. For a
        /// 40-by-30 client the X offset is (40 - 30) / 2 = 5, giving a 30-pixel square at (5, 0).
        /// </summary>
        Rectangle ImageRectangle
        {
            get
            {
                Rectangle imageRect = new Rectangle();
                
                if(ClientRectangle.Width > ClientRectangle.Height)
                {
                    imageRect.X = ClientRectangle.X + (ClientRectangle.Width - ClientRectangle.Height) / 2;
                    imageRect.Y = ClientRectangle.Y;
                    imageRect.Width = ClientRectangle.Height;
                    imageRect.Height = ClientRectangle.Height;
                    return imageRect;
                }
                else if (ClientRectangle.Height > ClientRectangle.Width)
                {
                    imageRect.X = ClientRectangle.X;
                    imageRect.Y = ClientRectangle.Y + (ClientRectangle.Height - ClientRectangle.Width) / 2;
                    imageRect.Width = ClientRectangle.Width;
                    imageRect.Height = ClientRectangle.Width;
                    return imageRect;
                }
                else
                {
                    imageRect.Width = ClientRectangle.Width;
                    imageRect.Height = ClientRectangle.Height;
                    imageRect.X = ClientRectangle.X;
                    imageRect.Y = ClientRectangle.Y;
                    return imageRect;
                }
            }
        }

        /// <summary>
        /// ImageRectangle shrunk by a tenth of its size on every side, recomputed into the reused
        /// field on each call. For a 24-pixel square the inset is (int)2.4 = 2 and the size is 24 -
        /// (int)4.8 = 20.
        /// </summary>
        Rectangle ClickRectangle
        {
            get
            {
                Rectangle imageBounds = ImageRectangle;
                clickRectangle.X = imageBounds.X + (int)(0.1 * (double)imageBounds.Width);
                clickRectangle.Y = imageBounds.Y + (int)(0.1 * (double)imageBounds.Height);
                clickRectangle.Width = imageBounds.Width - (int)(0.2 * (double)imageBounds.Width);
                clickRectangle.Height = imageBounds.Height - (int)(0.2 * (double)imageBounds.Height);
                return clickRectangle;
            }
        }

        /// <summary>
        /// Shifts each RGB channel of BackColor by offset and clamps it to 0-255, with alpha always
        /// 255. BackColor (240, 240, 240) with -20 gives (220, 220, 220), and (10, 10, 10) with -20
        /// gives black.
        /// </summary>
        Color GetColor(int offset)
        {
            return Color.FromArgb(Math.Max(0, Math.Min((this.BackColor.R + offset), 255)),
                                    Math.Max(0, Math.Min((this.BackColor.G + offset), 255)),
                                    Math.Max(0, Math.Min((this.BackColor.B + offset), 255)));
        }
        #endregion

        #region Protected Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // Base painting is never called, so clearing to BackColor first removes whatever the
            // previous state drew.
            e.Graphics.Clear(BackColor);

            if(_state == PushButtonState.Disabled)
            {
                // Each output channel is 0.3R + 0.59G + 0.11B, a greyscale that weights green;
                // alpha passes through unchanged.
                System.Drawing.Imaging.ColorMatrix matrix = new ColorMatrix(
                    new float[][]{
                        new float[]{.3f, .3f, .3f, 0, 0},
                        new float[]{.59f, .59f, .59f, 0, 0},
                        new float[]{.11f, .11f, .11f, 0, 0},
                        new float[]{0, 0, 0, 1, 0},
                        new float[]{0, 0, 0, 0, 1 }
                });
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(matrix);

                // The whole source image is scaled into the square through the greyscale
                // attributes, so a disabled button shows no colour and no background shade.
                e.Graphics.DrawImage(this.Image, ImageRectangle, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
            }
            else if (_state == PushButtonState.Pressed)
            {
                // Pressed uses the darkest shade, 20 below BackColor, and the smaller inset image,
                // so the icon shrinks while the button is held.
                SolidBrush brush = new SolidBrush(GetColor(-20));
                e.Graphics.FillRectangle(brush, ClientRectangle);

                e.Graphics.DrawImage(Image, ClickRectangle);
            }
            else if (_state == PushButtonState.Hot)
            {
                // Hot, set by hover or focus, uses a lighter shade 10 below BackColor and the
                // full-size square.
                SolidBrush brush = new SolidBrush(GetColor(-10));
                e.Graphics.FillRectangle(brush, ClientRectangle);

                e.Graphics.DrawImage(Image, ImageRectangle);
            }
            else
            {
                e.Graphics.DrawImage(this.Image, ImageRectangle);
            }

            // Focus adds a 2-pixel outline around the image square, 125 below BackColor, drawn
            // over whichever state was painted.
            if (Focused)
            {
                Pen pen = new Pen(new SolidBrush(GetColor(-125)), 2.0f);
                e.Graphics.DrawRectangle(pen, ImageRectangle);
            }
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Focus reuses the hover path, so a focused button paints as Hot and MouseEnter
        /// subscribers are also raised on focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            OnMouseEnter(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Any mouse button sets Pressed. A disabled button keeps its state but is still
            // repainted.
            if(Enabled)
            {
                _state = PushButtonState.Pressed;
            }
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Enabled)
            {
                _state = PushButtonState.Hot;
            }
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if(Enabled)
            {
                _state = PushButtonState.Normal;
            }
            Invalidate();
        }

        /// <summary>
        /// Release goes through the enter path, so an enabled button returns to Hot rather than
        /// Normal.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            OnMouseEnter(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While the left button is held and the pointer leaves the client area, a Pressed
            // button drops to Normal through the leave path; other states are left alone.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (!ClientRectangle.Contains(e.Location))
                {
                    if (_state == PushButtonState.Pressed)
                    {
                        OnMouseLeave(e);
                    }
                }
            }
        }
        #endregion
        #endregion Methods
    }
}
