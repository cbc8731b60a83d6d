/*
 * Combo box that draws each item with an optional image from an ImageList and its text beside it.
 * Items of type ComboBoxExItem carry the text and an image index. Any other item, or a failed
 * draw, falls back to drawing the item's ToString, or the combo box's own Text when there is no
 * item index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eDex.Controls
{
    public class ImageComboBox : ComboBox
    {
        private ImageList _imageList;

        public ImageComboBox()
        {
            // Owner drawing makes Windows raise OnDrawItem for every item instead of painting it.
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// Item height follows the image height, so a 16×16 list gives 16-pixel rows. Assigning
        /// null keeps the previous height.
        /// </summary>
        public ImageList ImageList
        {
            get { return _imageList; }
            set
            {
                _imageList = value;
                if (value != null)
                {
                    ItemHeight = value.ImageSize.Height;
                }
            }
        }

        /// <summary>
        /// Background and focus rectangle are drawn first. With no ImageList, nothing else is
        /// drawn. The catch covers items that are not ComboBoxExItem, and Index -1, where Items[-1]
        /// throws.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            if (ImageList != null)
            {
                ComboBoxExItem item;
                var imgSize = ImageList.ImageSize;
                Rectangle bounds = ea.Bounds;

                try
                {
                    item = (ComboBoxExItem)Items[ea.Index];
                    // With an image at bounds.Left 0 and width 16, the text starts at x = 16. An
                    // index of -1 puts the text at the left edge.
                    if (item.ImageIndex != -1)
                    {
                        ImageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                        ea.Graphics.DrawString(item.Text, ea.Font,
                                               new SolidBrush(ea.ForeColor), (float)bounds.Left + imgSize.Width,
                                               (float)bounds.Top);

                    }
                    else
                    {
                        ea.Graphics.DrawString(item.Text, ea.Font,
                                               new SolidBrush(ea.ForeColor), (float)bounds.Left,
                                               (float)bounds.Top);

                    }
                }
                catch
                {
                    if (ea.Index != -1)
                    {
                        ea.Graphics.DrawString(Items[ea.Index].ToString(), ea.Font,
                                                     new SolidBrush(ea.ForeColor), (float)bounds.Left,
                                                     (float)bounds.Top);

                    }
                    else
                    {
                        ea.Graphics.DrawString(Text, ea.Font,
                                                     new SolidBrush(ea.ForeColor), (float)bounds.Left,
                                                     (float)bounds.Top);
                    }

                }

            }

            base.OnDrawItem(ea);
        }
    }

    /// <summary>
    /// Item type the combo box expects. The constructors default to empty text and image index -1.
    /// ToString returns the text, which is what the fallback drawing shows.
    /// </summary>
    class ComboBoxExItem
    {
        private string _text;
        private int _imageIndex;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public ComboBoxExItem()
            : this("")
        { }
        public ComboBoxExItem(string text)
            : this(text, -1)
        { }
        public ComboBoxExItem(string text, int imageIndex)
        {
            _text = text;
            _imageIndex = imageIndex;
        }
        public override string ToString()
        {
            return _text;
        }
    }
}
