/*
 * Preview panel for lab entries. SetDataObject loads the lab's details, fills the name, phone,
 * address and email fields, shows the lab's category image at half opacity and binds the note
 * editor to the lab's note. ClearData saves pending note edits before emptying the fields.
 * Clicking the email link starts an email to the shown address and reports failures in a message
 * box.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist;
using Rallato.POAssist.eDexEntities;
using Rallato.Shared.UIPOAssist;
using eDex.Common;
using eDex.DataRecords;


namespace eDex.Controls
{
    public partial class LabInfoControl : UserControl, IPreviewControl
    {
        private IRoloListDisplayable _dataItem;
        private Filter _filter;

        public void initPreview()
        {
            CustomNotes.CreateControl();
        }

        public LabInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true without reloading when the same object is shown and forceupdate is false,
        /// and false when the item is not a lab. ClearData runs before _dataItem and the note
        /// source change, so the previous lab's pending notes are saved to its own record.
        /// </summary>
        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            if(HasSelection(dataItem) && !forceupdate)
            {
                return true;
            }
            if (!isType(dataItem))
            {
                return false;
            }

            ((dataItem) as PelneroLab).Load(dataItem.DBID.ToString());
            ClearData();
            this._dataItem = dataItem;
            PelneroLab contactData = (PelneroLab)_dataItem;
            this._filter = filter;
            ContactName.Text = contactData.Name;
            // Each phone appears as "type: number".
            if (contactData.PhoneNumbers.Count > 0)
            {
                foreach (PhoneData phone in contactData.PhoneNumbers)
                {
                    phoneNumbersLB.Items.Add(phone.PhoneType + ": " + phone.Number);
                }
            }
            // Empty address parts are skipped. The city line is built as "City, ST Zip". If City
            // is empty, state and zip are left out too.
            if (contactData.Address.Street1 != "")
            {
                AddressLB.Items.Add(contactData.Address.Street1);
            }
            if (contactData.Address.Street2 != "")
            {
                AddressLB.Items.Add(contactData.Address.Street2);
            }
            if (contactData.Address.City != "")
            {
                AddressLB.Items.Add(contactData.Address.City + ", " + contactData.Address.State + " " + contactData.Address.Zip);
            }
            // A null email leaves the link empty, as ClearData set it.
            if (contactData.Email != null)
            {
                EmailTB.Text = contactData.Email;
            }

            // The image index comes from the item's category. The ImageList indexer hands out a
            // separate bitmap, so disposing it after the faded copy is made leaves the list
            // intact.
            var image = imgList.Images[((_dataItem.CType as ContactCategory).ImageIndex)];
            LabImageBox.Image = image.SetOpacity(0.5f);
            image.Dispose();
            // Populate defaults to true, so the lab's note loads into the editor right away.
            CustomNotes.SetSource(ENoteSource.Lab, (int)dataItem.DBID);

            return true;
        }

        /// <summary>
        /// Uses reference equality, so a reloaded object for the same lab does not count as
        /// selected.
        /// </summary>
        public bool HasSelection(IRoloListDisplayable item)
        {
            if (isType(item) && _dataItem != null
                && _dataItem == item)
            {
                return true;
            }
            return false;
        }

        public bool isType(IRoloListDisplayable item)
        {
            if (item is PelneroLab)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the note first, while the old record is still bound. The record stays attached
        /// until SetSource replaces it.
        /// </summary>
        public void ClearData()
        {
            CustomNotes.Save();
            LabImageBox.Image = null;
            ContactName.Text = string.Empty;
            phoneNumbersLB.Items.Clear();
            AddressLB.Items.Clear();
            EmailTB.Text = string.Empty;
        }

        /// <summary>
        /// Blank or whitespace-only text does nothing. The exception message is compared literally
        /// to choose between the two error dialogs.
        /// </summary>
        private void EmailTB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (EmailTB.Text.Trim() != "")
            {

                try
                {
                    new EmailSender(Rallato.Common.EPelneroModule.EDex).SendEmail(EmailTB.Text.Trim(), null, null);
                }
                catch (Exception f)
                {
                    if (f.Message == "No application is associated with the specified file for this operation")
                    {
                        MessageBox.Show(
                            "It appears that Outlook (or a compatible email software) is not currently installed.  Please ensure you have a default Windows email client specified and try again.",
                            "eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show(
                            "An unknown error has occured while trying to send email.  Please ensure you can send email in your default email client and try again.\n" + f.Message,
                            "eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        public event RequestNewPreview OnRequestNewPreview;
    }
}
