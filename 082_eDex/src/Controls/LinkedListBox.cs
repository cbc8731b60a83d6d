/*
 * Titled list of related entries. SetData binds a list and remembers the category its items belong
 * to, and a double-click raises OnRequestNewPreview with the selected item's DBID and that
 * category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.Common;
using eDex.DataRecords;

namespace eDex.Controls
{
    public partial class LinkedListBox : UserControl
    {
        
        public LinkedListBox()
        {
            InitializeComponent();

            // Tooltip appears after half a second and tells the user to double-click for more
            // info.
            ToolTip ttip = new ToolTip { AutomaticDelay=5000, InitialDelay=500, ReshowDelay=500};
            ttip.SetToolTip(RoloListBox, "Double-click to open more info");
        }

        private List<IRoloListDisplayable> _data;
        private ContactCategory cat;


        /// <summary>
        /// Setting the description updates both the label and the control's own Text.
        /// </summary>
        public string DescriptionText
        {
            get { return descriptLabel.Text; }
            set { descriptLabel.Text = value;
                Text = value;
            }
        }

        public void SetData(List<IRoloListDisplayable> data, ContactCategory c)
        {
            // Clearing DataSource first makes the list box rebind even when the same list instance
            // is passed again.
            RoloListBox.DataSource = null;
            _data = data;
            RoloListBox.DataSource = _data;
            // Items are shown by their Name property.
            RoloListBox.DisplayMember = "Name";
            cat = c;
        }

        /// <summary>
        /// Does nothing when no item is selected or no one is subscribed.
        /// </summary>
        private void RoloListBox_DoubleClick(object sender, EventArgs e)
        {
            if (RoloListBox.SelectedItem != null)
            {
                if (OnRequestNewPreview != null)
                {
                    IRoloListDisplayable item = (IRoloListDisplayable) RoloListBox.SelectedItem;
                    OnRequestNewPreview(item.DBID, cat);
                }

            }
        }

        public event RequestNewPreview OnRequestNewPreview;

        /// <summary>
        /// Unbinds the list and also empties the description label.
        /// </summary>
        public void ClearData()
        {
            RoloListBox.DataSource = null;
            DescriptionText = string.Empty;
        }

    }
}
