/*
 * Shows one custom contact in a preview panel: its name, email, phone numbers, address, the
 * category image at half opacity and the contact's notes, with Edit and Delete buttons. A host
 * calls isType to check whether an item belongs here and SetDataObject to show it. SetDataObject
 * reloads the contact from the database by DBID unless that same object is already shown and
 * forceupdate is false. Edit and Delete use the Filter stored by the last SetDataObject, so one
 * call must come first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using Rallato.Shared.UIPOAssist;
using eDex.Common;
using eDex.DataRecords;
using eDex.HelperForms;

namespace eDex.Controls
{
    public class CustomContactInfoControl : UserControl, IPreviewControl
    {
        private IContainer components;
        private CustomNoteControl CustomNotes;
        private ListBox AddressLB;
        private ListBox phoneNumbersLB;
        private Label ContactName;
        private PictureBox ContactImageBox;
        private IRoloListDisplayable _data;
        private Filter _filter;
        private LinkLabel EmailTB;
        private Button EditBtn;
        private Button ArchiveBtn;
        private Label label1;
        /// <summary>
        /// 128x128 images, indexed by the category's ImageIndex.
        /// </summary>
        private ImageList imgList = HelperFunction.GenerateList(new Size(128, 128));

        public event RequestNewPreview OnRequestNewPreview;

        public CustomContactInfoControl()
        {
            InitializeComponent();
        }

        public void initPreview()
        {
            CustomNotes.CreateControl();
        }

        /// <summary>
        /// Compares object references, so a separately loaded copy of the shown contact does not
        /// count as selected.
        /// </summary>
        public bool HasSelection(IRoloListDisplayable item)
        {
            return item != null && _data != null && item is PelneroEDexContact && item == _data;
        }

        public bool isType(IRoloListDisplayable item)
        {
            var result = false;
            if (item is PelneroEDexContact)
                result = true;
            return result;
        }

        /// <summary>
        /// Returns true on every path. Before loading, ClearData saves and empties the previous
        /// contact's fields. The Delete button is hidden for contacts in the category described as
        /// "Deleted Contacts".
        /// </summary>
        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            if (HasSelection(dataItem) && !forceupdate)
                return true;
            ClearData();
            (dataItem as PelneroEDexContact).Load(int.Parse(dataItem.DBID.ToString()));
            _data = dataItem;
            _filter = filter;
            if ((_data.CType as ContactCategory).Description == "Deleted Contacts")
                ArchiveBtn.Visible = false;
            else
                ArchiveBtn.Visible = true;
            ContactName.Text = _data.Name;
            EmailTB.Text = (_data as PelneroEDexContact).Email;
            foreach (IPhoneDisplayable phoneNumber in _data.PhoneNumbers)
            {
                var phoneData = (PhoneData) phoneNumber;
                phoneNumbersLB.Items.Add(phoneData.PhoneType + ": " + phoneData.Number);
            }
            // The address fills three rows: both street lines, then "City, State Zip".
            if (_data.Address != null)
            {
                AddressLB.Items.Add(_data.Address.Street1);
                AddressLB.Items.Add(_data.Address.Street2);
                AddressLB.Items.Add(_data.Address.City + ", " + _data.Address.State + " " + _data.Address.Zip);
            }
            // Notes are loaded from the custom note source keyed by the contact's DBID.
            CustomNotes.SetSource(ENoteSource.Custom, (long) dataItem.DBID, true);
            var customCategory = (ContactCategory) _data.CType;
            // An index of -1 or lower means the category has no image, and the picture box stays
            // cleared.
            if (customCategory.ImageIndex <= -1)
                return true;
            Image image = imgList.Images[customCategory.ImageIndex];
            // The box keeps the half-opacity result, and the image taken from the list is
            // disposed.
            ContactImageBox.Image = image.SetOpacity(0.5f);
            image.Dispose();
            return true;
        }

        /// <summary>
        /// Notes are saved first, so text typed for the previous contact is written before the note
        /// control is cleared.
        /// </summary>
        public void ClearData()
        {
            CustomNotes.Save(false);
            phoneNumbersLB.Items.Clear();
            AddressLB.Items.Clear();
            EmailTB.Text = string.Empty;
            ContactName.Text = string.Empty;
            ContactImageBox.Image = null;
            CustomNotes.Clear();
        }

        private void EditBtn_Click(object sender, EventArgs e)
        {
            // Filter events are suspended while the edit dialog runs, then resumed.
            _filter.SuspendEvents();
            AddNewCustomContact.Launch((long) (_data as PelneroEDexContact).DBID, _filter);
            _filter.ResumeEvents();
        }

        private void ArchiveBtn_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes !=
                MessageBox.Show("Are you sure you want to Delete this Contact?", "eDex", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;
            (_data as PelneroEDexContact).DeleteRecord();
            // Reports the deleted contact through the filter so the views showing it can react.
            _filter.FireEvent(_data, EChangeReason.Delete);
        }

        /// <summary>
        /// A blank address does nothing. A missing email handler is recognised by the exception's
        /// message text and gets its own message, and any other failure shows the exception
        /// message.
        /// </summary>
        private void EmailTB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!(EmailTB.Text.Trim() != ""))
                return;
            try
            {
                new EmailSender(Rallato.Common.EPelneroModule.EDex).SendEmail(EmailTB.Text.Trim(), null, null);
            }
            catch (Exception ex)
            {
                if (ex.Message == "No application is associated with the specified file for this operation")
                {
                    MessageBox.Show(
                        "It appears that Outlook (or a compatible email software) is not currently installed.  Please ensure you have a default Windows email client specified and try again.",
                        "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("An unknown error has occured while trying to send email.  Please ensure you can send email in your default email client and try again.\n" +
                        ex.Message, "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// EmailTB's design-time text is replaced once a contact is shown or cleared.
        /// </summary>
        private void InitializeComponent()
        {
            AddressLB = new ListBox();
            phoneNumbersLB = new ListBox();
            ContactName = new Label();
            ContactImageBox = new PictureBox();
            EmailTB = new LinkLabel();
            EditBtn = new Button();
            ArchiveBtn = new Button();
            CustomNotes = new CustomNoteControl();
            label1 = new Label();
            ((ISupportInitialize)ContactImageBox).BeginInit();
            SuspendLayout();
            AddressLB.BackColor = SystemColors.Control;
            AddressLB.BorderStyle = BorderStyle.None;
            AddressLB.ColumnWidth = 50;
            AddressLB.FormattingEnabled = true;
            AddressLB.Location = new Point(123, 85);
            AddressLB.MultiColumn = true;
            AddressLB.Name = "AddressLB";
            AddressLB.SelectionMode = SelectionMode.None;
            AddressLB.Size = new Size(354, 52);
            AddressLB.TabIndex = 69;
            phoneNumbersLB.BackColor = SystemColors.Control;
            phoneNumbersLB.BorderStyle = BorderStyle.None;
            phoneNumbersLB.ColumnWidth = 50;
            phoneNumbersLB.FormattingEnabled = true;
            phoneNumbersLB.Location = new Point(123, 27);
            phoneNumbersLB.MultiColumn = true;
            phoneNumbersLB.Name = "phoneNumbersLB";
            phoneNumbersLB.SelectionMode = SelectionMode.None;
            phoneNumbersLB.Size = new Size(142, 52);
            phoneNumbersLB.TabIndex = 67;
            ContactName.AutoEllipsis = true;
            ContactName.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ContactName.Location = new Point(120, 7);
            ContactName.Name = "ContactName";
            ContactName.Size = new Size(221, 17);
            ContactName.TabIndex = 66;
            ContactName.Text = "ContactName";
            ContactImageBox.Location = new Point(3, 3);
            ContactImageBox.Name = "ContactImageBox";
            ContactImageBox.Size = new Size(110, 115);
            ContactImageBox.SizeMode = PictureBoxSizeMode.StretchImage;
            ContactImageBox.TabIndex = 65;
            ContactImageBox.TabStop = false;
            EmailTB.AutoEllipsis = true;
            EmailTB.Location = new Point(296, 30);
            EmailTB.Name = "EmailTB";
            EmailTB.Size = new Size(181, 13);
            EmailTB.TabIndex = 72;
            EmailTB.TabStop = true;
            EmailTB.Text = "example@microsoft.com";
            EmailTB.LinkClicked += new LinkLabelLinkClickedEventHandler(EmailTB_LinkClicked);
            EditBtn.FlatStyle = FlatStyle.Flat;
            EditBtn.Location = new Point(415, 4);
            EditBtn.Name = "EditBtn";
            EditBtn.Size = new Size(62, 23);
            EditBtn.TabIndex = 73;
            EditBtn.Text = "Edit";
            EditBtn.UseVisualStyleBackColor = true;
            EditBtn.Click += new EventHandler(EditBtn_Click);
            ArchiveBtn.FlatStyle = FlatStyle.Flat;
            ArchiveBtn.Location = new Point(347, 4);
            ArchiveBtn.Name = "ArchiveBtn";
            ArchiveBtn.Size = new Size(62, 23);
            ArchiveBtn.TabIndex = 74;
            ArchiveBtn.Text = "Delete";
            ArchiveBtn.UseVisualStyleBackColor = true;
            ArchiveBtn.Click += new EventHandler(ArchiveBtn_Click);
            CustomNotes.AutoSize = true;
            CustomNotes.Location = new Point(3, 143);
            CustomNotes.Name = "CustomNotes";
            CustomNotes.Size = new Size(474, 492);
            CustomNotes.TabIndex = 70;
            label1.AutoSize = true;
            label1.Location = new Point(263, 30);
            label1.Name = "label1";
            label1.Size = new Size(35, 13);
            label1.TabIndex = 71;
            label1.Text = "Email:";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(ArchiveBtn);
            Controls.Add(EditBtn);
            Controls.Add(EmailTB);
            Controls.Add(label1);
            Controls.Add(CustomNotes);
            Controls.Add(AddressLB);
            Controls.Add(phoneNumbersLB);
            Controls.Add(ContactName);
            Controls.Add(ContactImageBox);
            Name = "CustomContactInfoControl";
            Size = new Size(480, 643);
            ((ISupportInitialize)ContactImageBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
