/*
 * Turns a CheckBox into a toggle button that, when a DepressedImage is set, shows it while checked
 * and puts the earlier image back when unchecked; also defines a flat button that shows a fixed
 * resource image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class StateButtonBase : CheckBox
    {
        public StateButtonBase()
        {
            // Setup the properties of the Checkbox so it behaves like a state button
            base.Appearance = Appearance.Button;
            // The base prefix is needed because the private properties declared below hide the
            // matching CheckBox members inside this class.
            base.FlatAppearance.BorderSize = 0;
            base.FlatAppearance.CheckedBackColor = SystemColors.Control;
            base.ForeColor = Color.DimGray;
            ImageAlign = ContentAlignment.TopLeft;
            Size = new Size(30, 16);
            base.UseVisualStyleBackColor = true;

            CheckedChanged += StateButtonBase_CheckedChanged;
        }

        /// <summary>
        /// On checking, remembers the current Image in _upImage before swapping. Unchecking
        /// restores it only if one was stored. With no DepressedImage, the handler changes nothing.
        /// </summary>
        private void StateButtonBase_CheckedChanged(object sender, System.EventArgs e)
        {
            if (DepressedImage != null)
            {
                if (Checked)
                {
                    _upImage = Image;
                    Image = DepressedImage;
                }
                else
                {
                    if (_upImage != null)
                    {
                        Image = _upImage;
                    }
                }
            }
        }

        [Localizable(true)]
        [Category("Appearance")]
        [Description("Image to show when button is depressed")]
        public Image DepressedImage { get; set; }

        /// <summary>
        /// Holds the image shown before the last check.
        /// </summary>
        private Image _upImage = null;

        private Appearance Appearance { get; set; }

        private Color ForeColor { get; set; }

        private FlatButtonAppearance FlatAppearance { get; set; }

        private bool UseVisualStyleBackColor { get; set; }
    }

    public class UnCheckAllButton : BaseFlatButton
    {
        public UnCheckAllButton()
        {
            Image = Resources.None_selected_22;
        }
    }
}
