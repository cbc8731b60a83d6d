using System.Drawing;
using System.Windows.Forms;

namespace Brivino.Pos.Gui.WinForms.Controls
{
    /// <summary>
    /// ComboBox with draw mode of items redefined
    /// </summary>
    public class ComboBoxCustom : ComboBox
    {

        /// <summary>
        /// Constructor of non-parameters
        /// </summary>
        public ComboBoxCustom()
        {
            // Owner drawing is what makes OnDrawItem run, so each item can take its own text
            // color.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // DrawBackground paints the selection highlight; index -1 occurs when no item exists,
            // for example on an empty edit area.
            base.OnDrawItem(e);

            //Define default color
            e.DrawBackground();

            //Check if index is valid
            if (e.Index >= 0)
            {
                //Get current item
                var item = (CustomComboBoxItem)Items[e.Index];

                //Define new brush color = forecolor
                var b = new SolidBrush(item.ForeColor);

                //Draw text by new color
                e.Graphics.DrawString(item.Description, Font, b, e.Bounds.X, e.Bounds.Y);

            }
        }

        /// <summary>
        /// Item with a description, a key and a text color
        /// </summary>
        public class CustomComboBoxItem
        {

            /// <summary>
            /// Text shown for the item
            /// </summary>
            public string Description { get; set; } = string.Empty;

            /// <summary>
            /// Text color
            /// </summary>
            public Color ForeColor { get; set; } = Color.Black;

            /// <summary>
            /// Default Constructor
            /// </summary>
            public CustomComboBoxItem()
            {
            }

            /// <summary>
            /// Overload constructor
            /// </summary>
            /// <param name="key">Key value</param>
            /// <param name="description">Description</param>
            public CustomComboBoxItem(object key, string description)
            {
                Description = description;
                Key = key;
            }

            /// <summary>
            /// Overload constructor
            /// </summary>
            /// <param name="key">Key value</param>
            /// <param name="description">Description</param>
            /// <param name="pColor">Color</param>
            public CustomComboBoxItem(object key, string description, Color pColor)
            {
                Description = description;
                Key = key;
                ForeColor = pColor;
            }

            /// <summary>
            /// Hidden Value
            /// </summary>
            public object Key { get; set; }


            /// <summary>
            /// Override toString to return the description
            /// </summary>
            /// <returns>The description</returns>
            public override string ToString()
            {
                return Description;
            }

        }
    }
}
