/*
 * Draws each attachment as a tile in an ObjectListView shown in tile view, with a thumbnail or
 * placeholder square on the left and stacked text lines to its right. RenderItem picks colours by
 * selection state and draws through an off-screen buffer via DrawTile. DrawTile lays out the glyph
 * with DrawGlyph and stacks text with DrawHeader and DrawNextLine, each of which returns the
 * rectangle moved down for the next line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.Common.PartnerComponents;
using Rallato.Controls.Welvavel;

namespace Rallato.AttachmentAPI.UI
{
    public class TileRender : AbstractRenderer
    {
        /// <summary>
        /// RenderItem reassigns BorderPen, HeaderBackBrush and BackBrush for every item, so these
        /// starting values last only until the first item is drawn; TextBrush and HeaderTextBrush
        /// keep theirs.
        /// </summary>
        internal Pen BorderPen = new Pen(Color.FromArgb(51, 51, 51));
        internal Brush TextBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
        internal Brush HeaderTextBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
        internal Brush HeaderBackBrush = new SolidBrush(Color.FromArgb(85, 85, 85));
        internal Brush BackBrush = Brushes.White;
        private const int SPACING = 4;

        #region Public methods

        public override bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, Object rowObject)
        {
            var olv = e.Item.ListView as ObjectListView;
            // Returning false reports that this renderer drew nothing, which happens for any other
            // list type or view.
            if (olv == null || olv.View != View.Tile)
                return false;

            // Drawing goes into a buffer sized to the item and is copied to the real surface in
            // one step by Render.
            using (var buffer = BufferedGraphicsManager.Current.Allocate(g, itemBounds))
            {
                g = buffer.Graphics;

                g.Clear(olv.BackColor);
                g.SmoothingMode = ObjectListView.SmoothingMode;
                g.TextRenderingHint = ObjectListView.TextRenderingHint;

                if (e.Item.Selected)
                {
                    BorderPen = Pens.Blue;
                    HeaderBackBrush = new SolidBrush(olv.SelectedBackColorOrDefault);
                    BackBrush = SystemBrushes.GradientActiveCaption;
                }
                else 
                {
                    BorderPen = new Pen(Color.FromArgb(51, 51, 51));
                    HeaderBackBrush = new SolidBrush(Color.FromArgb(51, 51, 51));
                    BackBrush = SystemBrushes.Window;
                }


                DrawTile(g, itemBounds, rowObject, olv, (OLVListItem)e.Item);
                buffer.Render();
            }
            return true;
        }

        #endregion

        #region Private methods

        public void DrawTile(Graphics g, Rectangle itemBounds, Object rowObject, ObjectListView olv, OLVListItem item)
        {
            var attachmentData = rowObject as IAttachmentDisplayInfo;

            // Example: an item at (0,0) sized 200x60 shrinks to (2,2) 196x56. The photo square is
            // inset 4 more and made as wide as it is tall, giving (6,6) 48x48. The text area then
            // starts at x 58 and is 198 - 58 - 4 = 136 wide.
            itemBounds.Inflate(-2, -2);

            g.FillRectangle(BackBrush, itemBounds);

            Rectangle photoRect = itemBounds;
            photoRect.Inflate(-4, -4);
            photoRect.Width = photoRect.Height;

            if (attachmentData != null)
            {
                photoRect = DrawGlyph(g, photoRect, attachmentData);
            }

            RectangleF textBoxRect = photoRect;
            textBoxRect.X += (photoRect.Width + 4);
            textBoxRect.Width = itemBounds.Right - textBoxRect.X - 4;

            textBoxRect = DrawHeader(g, attachmentData, textBoxRect);

            // For a row object that is not IAttachmentDisplayInfo, only the background is filled.
            if (attachmentData != null)
            {
                using (Font smallFont = new Font("Tahoma", 8))
                {
                    var nameToDisplay = "Source : " + attachmentData.SourceName;
                    var typeToDisplay = "Type: " + attachmentData.X12Description;
                    textBoxRect = DrawNextLine(g, TextBrush, textBoxRect, nameToDisplay, smallFont);
                    textBoxRect = DrawNextLine(g, TextBrush, textBoxRect, typeToDisplay, smallFont);
                }
            }
        }

        private RectangleF DrawHeader(Graphics g, IAttachmentDisplayInfo attachmentData,
            RectangleF textBoxRect)
        {
            Brush headerBrush = this.HeaderTextBrush;
            if (attachmentData != null)
            {
                var titleToDisplay = attachmentData.RawData.AttachmentAcquireDate.ToShortDateString() +
                                     " " + attachmentData.Description;

                using (Font titleFont = new Font("Tahoma", 10, FontStyle.Bold))
                {
                    textBoxRect = DrawNextLine(g, headerBrush, textBoxRect, titleToDisplay, titleFont);
                }
            }
            return textBoxRect;
        }

        private static RectangleF DrawNextLine(Graphics g, Brush textBrush, RectangleF textBoxRect, string textToDisplay, Font font)
        {
            using (StringFormat nameFormat = new StringFormat(StringFormatFlags.NoWrap))
            {
                nameFormat.Trimming = StringTrimming.EllipsisCharacter;
                nameFormat.Alignment = StringAlignment.Near;
                nameFormat.LineAlignment = StringAlignment.Near;

                // Height is measured with the same width limit and format used to draw, and the
                // next line starts that height plus 4 pixels lower; NoWrap with ellipsis trimming
                // keeps each entry on one line.
                SizeF nameRectSize = g.MeasureString(textToDisplay, font, (int) textBoxRect.Width, nameFormat);

                g.DrawString(textToDisplay, font, textBrush, textBoxRect, nameFormat);
                textBoxRect.Y += (nameRectSize.Height + 4);
            }
            return textBoxRect;
        }

        private static Rectangle DrawGlyph(Graphics g, Rectangle photoRect, IAttachmentDisplayInfo attachmentData)
        {
            // The thumbnail is requested at the square's height and drawn from its top-left corner
            // at the image's own size. With no thumbnail, an outlined square stands in. The
            // rectangle is returned unchanged either way, so the text position does not move.
            var photo = attachmentData.GetDisplayThumbnail(photoRect.Height);
            if (photo != null)
            { 
                g.DrawImage(photo, photoRect.X, photoRect.Y);
            }
            else { 
                g.DrawRectangle(SystemPens.ControlDarkDark, photoRect);
            }
            return photoRect;
        }

        #endregion Private methods
    }
}
