/*
 * Shows one primary care physician contact in a preview panel. SetDataObject returns early when
 * the item is already shown, unless forceupdate is set, or when the item is the wrong kind.
 * Otherwise it calls ClearData, which saves pending notes, and builds an eDexContactRecord from
 * the item's DBID. It then fills in the name, phone lines, medical specialty and a half-opacity
 * category image, and binds the notes control to the PrimaryCarePhys source.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using Rallato.PORep.eDex;
using eDex.Common;
using eDex.DataRecords;

namespace eDex.Controls
{
    public partial class PrimaryCarePhysControl : UserControl,IPreviewControl 
    {
        /// <summary>
        /// Category images are 128×128 and are picked by the contact category's ImageIndex.
        /// </summary>
        readonly System.Windows.Forms.ImageList imgList = HelperFunction.GenerateList(new Size(128, 128));
        eDexContactRecord _dataItem;
        Filter _filter;

        public PrimaryCarePhysControl()
        {
            InitializeComponent();
        }
        public void initPreview() {
            CustomNotes.CreateControl();
        }

        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            // An item already on display is kept as it is, so its notes are not saved and reloaded
            // needlessly.
            if (HasSelection(dataItem) && !forceupdate) { return true; }

            // A false result leaves the current display and fields unchanged.
            if (!isType(dataItem)) { return false; }
            var data =  new eDexContactRecord(Convert.ToInt32(dataItem.DBID));

            // ClearData comes before the notes control is rebound, so the old contact's notes are
            // saved under the old source.
            ClearData();

            _dataItem = data;
            _filter = filter;
            ContactName.Text = _dataItem.ContactName;

            if (dataItem.PhoneNumbers.Count > 0)
            {
                foreach (PhoneData el in dataItem.PhoneNumbers)
                {
                    // Phone lines read "Type: Number", e.g. a Home phone 555-0100 gives "Home:
                    // 555-0100".
                    phoneNumbersLB.Items.Add(el.PhoneType.ToString() + ": " + el.Number);
                }
            }

            // The address list here holds the specialty text rather than a location.
            AddressLB.Items.Add("Specialty: " +data.MedicalSpecialtyStr);


            var img = imgList.Images[((ContactCategory)dataItem.CType).ImageIndex];

            // The list image is disposed once SetOpacity(0.5F) has made the faded image the
            // picture box keeps.
            LabImageBox.Image = img.SetOpacity(0.5F);
            img.Dispose();

            CustomNotes.SetSource(ENoteSource.PrimaryCarePhys, Convert.ToInt64(dataItem.DBID), true);
            return true;
        }


        public bool HasSelection(IRoloListDisplayable item)
        {
            if (isType(item) && _dataItem != null && _dataItem == item)
            {
                return true;
            }
            return false;
        }

        public bool isType(IRoloListDisplayable item)
        {
            // Only PelneroEDexContact items in the PrimaryCarePhysicians reserved category are
            // accepted.
            if (item is PelneroEDexContact && item.CType.ReserveType == ECategoryReservedType.PrimaryCarePhysicians)
            {
                return true;
            }
            return false;
        }

        public void ClearData()
        {
            // Notes are saved before the fields are emptied so pending edits are not lost.
            CustomNotes.Save(false);

            LabImageBox.Image = null;
            ContactName.Text = String.Empty;

            phoneNumbersLB.Items.Clear();

            AddressLB.Items.Clear();
        }
        public event RequestNewPreview OnRequestNewPreview;

    }
}
