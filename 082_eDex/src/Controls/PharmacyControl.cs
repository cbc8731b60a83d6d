/*
 * Shows one pharmacy contact in a preview panel. SetDataObject is the entry point: it skips items
 * already shown or of the wrong kind, then calls ClearData so the previous contact's notes are
 * saved. It then builds an eDexContact from the item's DBID and fills in the name, phone lines,
 * location note and a half-opacity category image. Last, it points the notes control at this
 * pharmacy's record.
 */
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.Common;
using eDex.DataRecords;
using System;

namespace eDex.Controls
{
    public partial class PharmacyControl : UserControl,IPreviewControl 
    {
        /// <summary>
        /// Each instance builds its own 128×128 list, and SetDataObject picks from it by the
        /// contact category's ImageIndex.
        /// </summary>
        readonly System.Windows.Forms.ImageList imgList = HelperFunction.GenerateList(new Size(128, 128));
        eDexContact _dataItem;
        Filter _filter;

        public PharmacyControl()
        {
            InitializeComponent();
        }
        public void initPreview() {
            CustomNotes.CreateControl();
        }
        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            // Returning true without reloading keeps the current display and its notes untouched,
            // unless forceupdate asks for a reload.
            if (HasSelection(dataItem) && !forceupdate) { return true; }

            // False tells the caller this control does not handle the item, and no state has
            // changed yet.
            if (!isType(dataItem)) { return false; }
            var data = new eDexContact(Convert.ToInt32(dataItem.DBID));

            // ClearData must run before the notes source changes below, so the notes still
            // attached to the previous contact get saved.
            ClearData();
            data.CType = dataItem.CType;

            _dataItem = data;
            _filter = filter;
            ContactName.Text = _dataItem.ContactName;

            // Each phone becomes one "Type: Number" line, e.g. a Work phone 555-0100 shows as
            // "Work: 555-0100".
            if (dataItem.PhoneNumbers.Count > 0)
            {
                foreach (PhoneData el in dataItem.PhoneNumbers)
                {
                    phoneNumbersLB.Items.Add(el.PhoneType.ToString() + ": " + el.Number);
                }
            }

            AddressLB.Items.Add("Location: " + data.LocationNote);

            var img = imgList.Images[((ContactCategory)dataItem.CType).ImageIndex];

            // SetOpacity(0.5F) gives the picture box a faded image, and the image taken from the
            // list is then disposed.
            LabImageBox.Image = img.SetOpacity(0.5F);
            img.Dispose();

            // The DBID is widened to long because the notes are keyed by source kind plus that id.
            CustomNotes.SetSource(ENoteSource.Pharmacy, Convert.ToInt64(dataItem.DBID), true);

            return true;
        }

        
        public bool HasSelection(IRoloListDisplayable item)
        {
            if (isType(item) && _dataItem !=null && _dataItem == item)
            {
                return true;
            }
            return false;
        }

        public bool isType(IRoloListDisplayable item)
        {
            // Only PelneroEDexContact items whose category is reserved for Pharmacies qualify.
            if (item is PelneroEDexContact && item.CType.ReserveType == ECategoryReservedType.Pharmacies)
            {
                return true;
            }
            return false;
        }

        public void ClearData()
        {

            // Saving first keeps note edits from being lost when the display is wiped or switched
            // to another contact.
            CustomNotes.Save(false);

            LabImageBox.Image = null;
            ContactName.Text = String.Empty;


            phoneNumbersLB.Items.Clear();

            AddressLB.Items.Clear();
        }
        public event RequestNewPreview OnRequestNewPreview;
    }
}
