/*
 * Lets the user split payment types between a non-OCC list and an OCC list, and stores that split
 * as two comma-separated id lists. The constructor loads every PaymentTypeRecord and the saved id
 * lists, puts each record's Description into one list box, and sorts both boxes. The arrow buttons
 * move descriptions between the boxes and re-sort them. OK maps each description back to record
 * ids through m_defPaymentTypes and writes both lists, while Cancel writes nothing. The boxes hold
 * only descriptions, so the shared record collection is the only link back to ids.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.PORep.Finance;
using Rallato.Persist;
using Rallato.Shared.Nondb;

namespace RptPracticeDiagnostic;

public class AssignPaymentTypesForm : Form
{
	/// <summary>
	/// Every payment type record, loaded once; SaveListBoxes needs it to turn the descriptions
	/// shown in the boxes back into ids.
	/// </summary>
	private EntityCollection<PaymentTypeRecord> m_defPaymentTypes;

	/// <summary>
	/// Saved ids, as strings, of types placed in the non-OCC box; each entry is compared against a
	/// record's Id.ToString().
	/// </summary>
	private string[] m_non_occTypes;

	private string[] m_occTypes;

	private CaseInsensitiveComparer m_ObjectCompare;

	private IContainer components;

	private Label label1;

	private ListBox listBoxNormPayments;

	private Button btnMoveRight;

	private Button btnMoveAllRight;

	private Button btnMoveLeft;

	private Button btnMoveAllLeft;

	private Label label2;

	private ListBox listBoxOCCPayments;

	private Button btnOK;

	private Button btnCancel;

	private Button btnDefaults;

	private Button btnHelp;

	private Label label3;

	private Label label4;

	public AssignPaymentTypesForm()
	{
		InitializeComponent();
		// The records, both id lists and the comparer must all be set before FillListBoxes and
		// SortListBox run, because those methods read them.
		m_defPaymentTypes = EntityCollection<PaymentTypeRecord>.LoadAll();
		string infString = RegFuncs.GetInfString("PRAC_DIAGNOSTIC", "NON_OCCTYPES", "");
		m_non_occTypes = infString.Split(',');
		infString = RegFuncs.GetInfString("PRAC_DIAGNOSTIC", "OCCTYPES", "");
		m_occTypes = infString.Split(',');
		m_ObjectCompare = new CaseInsensitiveComparer();
		FillListBoxes();
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	/// <summary>
	/// Bubble sort in place on each item's ToString(), ignoring case. Each pass walks from the last
	/// item toward the first and swaps neighbours that are out of order, and passes repeat until
	/// one makes no swap. An empty box or a single item returns at once.
	/// </summary>
	private void SortListBox(ListBox myListBox)
	{
		ListBox.ObjectCollection items = myListBox.Items;
		if (items.Count <= 1)
		{
			return;
		}
		bool flag;
		do
		{
			int num = items.Count - 1;
			flag = false;
			while (num > 0)
			{
				// Example: with items "b" then "A", "A" compares lower than "b", so the two swap
				// and the order becomes "A", "b".
				if (m_ObjectCompare.Compare(items[num].ToString(), items[num - 1].ToString()) < 0)
				{
					object value = items[num];
					items[num] = items[num - 1];
					items[num - 1] = value;
					flag = true;
				}
				num--;
			}
		}
		while (flag);
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		SaveListBoxes();
		Close();
	}

	/// <summary>
	/// Replaces the saved id lists with the split of an empty string, so placement comes from
	/// FillListBoxes' fallback instead of the stored settings; nothing is written until OK.
	/// </summary>
	private void btnDefaults_Click(object sender, EventArgs e)
	{
		listBoxNormPayments.Items.Clear();
		listBoxOCCPayments.Items.Clear();
		string text = string.Empty;
		m_non_occTypes = text.Split(',');
		m_occTypes = text.Split(',');
		FillListBoxes();
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	/// <summary>
	/// The non-OCC list is checked first, so an id present in both lists lands in the non-OCC box,
	/// and an id found in neither list also goes there.
	/// </summary>
	private void FillListBoxes()
	{
		foreach (PaymentTypeRecord defPaymentType in m_defPaymentTypes)
		{
			if (RecIsNonOCC(defPaymentType))
			{
				listBoxNormPayments.Items.Add(defPaymentType.Description);
			}
			else if (RecIsOCC(defPaymentType))
			{
				listBoxOCCPayments.Items.Add(defPaymentType.Description);
			}
			else
			{
				listBoxNormPayments.Items.Add(defPaymentType.Description);
			}
		}
	}

	/// <summary>
	/// Scans the whole array without stopping at a match; string.Compare here is case-sensitive.
	/// </summary>
	private bool RecIsNonOCC(PaymentTypeRecord payRec)
	{
		bool result = false;
		string[] non_occTypes = m_non_occTypes;
		foreach (string text in non_occTypes)
		{
			if (string.Compare(text, payRec.Id.ToString()) == 0)
			{
				result = true;
			}
		}
		return result;
	}

	private bool RecIsOCC(PaymentTypeRecord payRec)
	{
		bool result = false;
		string[] occTypes = m_occTypes;
		foreach (string text in occTypes)
		{
			if (string.Compare(text, payRec.Id.ToString()) == 0)
			{
				result = true;
			}
		}
		return result;
	}

	private void btnMoveRight_Click(object sender, EventArgs e)
	{
		object obj = null;
		// The i--, i++ pair leaves i at 0, so each pass takes the first selected item that remains
		// and moves it, until no selected item is left.
		for (int i = 0; i < listBoxNormPayments.SelectedItems.Count; i--, i++)
		{
			obj = listBoxNormPayments.SelectedItems[i];
			listBoxNormPayments.Items.Remove(obj);
			listBoxOCCPayments.Items.Add(obj);
		}
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	private void btnMoveLeft_Click(object sender, EventArgs e)
	{
		object obj = null;
		for (int i = 0; i < listBoxOCCPayments.SelectedItems.Count; i--, i++)
		{
			obj = listBoxOCCPayments.SelectedItems[i];
			listBoxOCCPayments.Items.Remove(obj);
			listBoxNormPayments.Items.Add(obj);
		}
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	private void btnMoveAllRight_Click(object sender, EventArgs e)
	{
		object obj = null;
		// This uses the same first-item loop over all items, so the left box empties completely.
		for (int i = 0; i < listBoxNormPayments.Items.Count; i--, i++)
		{
			obj = listBoxNormPayments.Items[i];
			listBoxNormPayments.Items.Remove(obj);
			listBoxOCCPayments.Items.Add(obj);
		}
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	private void btnMoveAllLeft_Click(object sender, EventArgs e)
	{
		object obj = null;
		for (int i = 0; i < listBoxOCCPayments.Items.Count; i--, i++)
		{
			obj = listBoxOCCPayments.Items[i];
			listBoxOCCPayments.Items.Remove(obj);
			listBoxNormPayments.Items.Add(obj);
		}
		SortListBox(listBoxNormPayments);
		SortListBox(listBoxOCCPayments);
	}

	/// <summary>
	/// Writes the ids in the boxes' current sorted order. If a box is empty, an empty string is
	/// written for its key.
	/// </summary>
	private void SaveListBoxes()
	{
		string text = string.Empty;
		bool flag = true;
		for (int i = 0; i < listBoxNormPayments.Items.Count; i++)
		{
			foreach (PaymentTypeRecord defPaymentType in m_defPaymentTypes)
			{
				// When several records share a description, all of their ids are written; a
				// description with no matching record adds nothing.
				if (string.Compare(listBoxNormPayments.Items[i].ToString(), defPaymentType.Description) != 0)
				{
					continue;
				}
				// A comma goes before every id except the first, so ids 3 and 7 become "3,7".
				if (flag)
				{
					flag = false;
				}
				else
				{
					text += ",";
				}
				text += defPaymentType.Id.ToString();
			}
		}
		RegFuncs.WriteInfString("PRAC_DIAGNOSTIC", "NON_OCCTYPES", text);
		flag = true;
		text = string.Empty;
		for (int i = 0; i < listBoxOCCPayments.Items.Count; i++)
		{
			foreach (PaymentTypeRecord defPaymentType2 in m_defPaymentTypes)
			{
				if (string.Compare(listBoxOCCPayments.Items[i].ToString(), defPaymentType2.Description) != 0)
				{
					continue;
				}
				if (flag)
				{
					flag = false;
				}
				else
				{
					text += ",";
				}
				text += defPaymentType2.Id.ToString();
			}
		}
		RegFuncs.WriteInfString("PRAC_DIAGNOSTIC", "OCCTYPES", text);
	}

	private void btnHelp_Click(object sender, EventArgs e)
	{
		ContextSensitiveHelpController.OpenHelp(HelpTopic.DIAGNOSTIC_FORM);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Both boxes use MultiSimple, so each click toggles an item's selection; the single-move
	/// buttons read that selection through SelectedItems.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(AssignPaymentTypesForm));
		label1 = new Label();
		listBoxNormPayments = new ListBox();
		btnMoveRight = new Button();
		btnMoveAllRight = new Button();
		btnMoveLeft = new Button();
		btnMoveAllLeft = new Button();
		label2 = new Label();
		listBoxOCCPayments = new ListBox();
		btnOK = new Button();
		btnCancel = new Button();
		btnDefaults = new Button();
		btnHelp = new Button();
		label3 = new Label();
		label4 = new Label();
		SuspendLayout();
		label1.AutoSize = true;
		label1.Location = new Point(13, 13);
		label1.Name = "label1";
		label1.Size = new Size(241, 13);
		label1.TabIndex = 0;
		label1.Text = "&Non-Over-the-Counter Collections Payment Types";
		listBoxNormPayments.FormattingEnabled = true;
		listBoxNormPayments.Location = new Point(16, 29);
		listBoxNormPayments.Name = "listBoxNormPayments";
		listBoxNormPayments.SelectionMode = SelectionMode.MultiSimple;
		listBoxNormPayments.Size = new Size(238, 264);
		listBoxNormPayments.TabIndex = 1;
		btnMoveRight.Location = new Point(260, 63);
		btnMoveRight.Name = "btnMoveRight";
		btnMoveRight.Size = new Size(31, 23);
		btnMoveRight.TabIndex = 2;
		btnMoveRight.Text = ">";
		btnMoveRight.UseVisualStyleBackColor = true;
		btnMoveRight.Click += btnMoveRight_Click;
		btnMoveAllRight.Location = new Point(260, 93);
		btnMoveAllRight.Name = "btnMoveAllRight";
		btnMoveAllRight.Size = new Size(31, 23);
		btnMoveAllRight.TabIndex = 3;
		btnMoveAllRight.Text = ">>";
		btnMoveAllRight.UseVisualStyleBackColor = true;
		btnMoveAllRight.Click += btnMoveAllRight_Click;
		btnMoveLeft.Location = new Point(260, 123);
		btnMoveLeft.Name = "btnMoveLeft";
		btnMoveLeft.Size = new Size(31, 23);
		btnMoveLeft.TabIndex = 4;
		btnMoveLeft.Text = "<";
		btnMoveLeft.UseVisualStyleBackColor = true;
		btnMoveLeft.Click += btnMoveLeft_Click;
		btnMoveAllLeft.Location = new Point(260, 153);
		btnMoveAllLeft.Name = "btnMoveAllLeft";
		btnMoveAllLeft.Size = new Size(31, 23);
		btnMoveAllLeft.TabIndex = 5;
		btnMoveAllLeft.Text = "<<";
		btnMoveAllLeft.UseVisualStyleBackColor = true;
		btnMoveAllLeft.Click += btnMoveAllLeft_Click;
		label2.AutoSize = true;
		label2.Location = new Point(294, 13);
		label2.Name = "label2";
		label2.Size = new Size(218, 13);
		label2.TabIndex = 6;
		label2.Text = "&Over-the-Counter Collections Payment Types";
		listBoxOCCPayments.FormattingEnabled = true;
		listBoxOCCPayments.Location = new Point(297, 29);
		listBoxOCCPayments.Name = "listBoxOCCPayments";
		listBoxOCCPayments.SelectionMode = SelectionMode.MultiSimple;
		listBoxOCCPayments.Size = new Size(238, 264);
		listBoxOCCPayments.TabIndex = 7;
		btnOK.Location = new Point(379, 370);
		btnOK.Name = "btnOK";
		btnOK.Size = new Size(75, 23);
		btnOK.TabIndex = 8;
		btnOK.Text = "OK";
		btnOK.UseVisualStyleBackColor = true;
		btnOK.Click += btnOK_Click;
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.Location = new Point(460, 370);
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new Size(75, 23);
		btnCancel.TabIndex = 9;
		btnCancel.Text = "Cancel";
		btnCancel.UseVisualStyleBackColor = true;
		btnDefaults.Location = new Point(56, 370);
		btnDefaults.Name = "btnDefaults";
		btnDefaults.Size = new Size(106, 23);
		btnDefaults.TabIndex = 10;
		btnDefaults.Text = "&Restore Defaults";
		btnDefaults.UseVisualStyleBackColor = true;
		btnDefaults.Click += btnDefaults_Click;
		btnHelp.BackgroundImage = RptPracticeDiagnostic.Properties.Resources.icon_help_with_circle;
		btnHelp.BackgroundImageLayout = ImageLayout.Zoom;
		btnHelp.FlatAppearance.BorderSize = 0;
		btnHelp.FlatAppearance.MouseOverBackColor = SystemColors.GradientActiveCaption;
		btnHelp.FlatStyle = FlatStyle.Flat;
		btnHelp.Location = new Point(16, 361);
		btnHelp.Name = "btnHelp";
		btnHelp.Size = new Size(30, 32);
		btnHelp.TabIndex = 11;
		btnHelp.UseVisualStyleBackColor = true;
		btnHelp.Click += btnHelp_Click;
		label3.AutoSize = true;
		label3.Location = new Point(16, 311);
		label3.Name = "label3";
		label3.Size = new Size(495, 13);
		label3.TabIndex = 12;
		label3.Text = "Note: Over-the-Counter Collections are payments received while patients are physically in your practice. ";
		label4.AutoSize = true;
		label4.Location = new Point(45, 328);
		label4.Name = "label4";
		label4.Size = new Size(457, 13);
		label4.TabIndex = 13;
		label4.Text = "Specific payment types used ONLY for Over-the Counter Collections should be specified above.";
		base.AcceptButton = btnOK;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		base.CancelButton = btnCancel;
		base.ClientSize = new Size(549, 405);
		base.ControlBox = false;
		base.Controls.Add(label4);
		base.Controls.Add(label3);
		base.Controls.Add(btnHelp);
		base.Controls.Add(btnDefaults);
		base.Controls.Add(btnCancel);
		base.Controls.Add(btnOK);
		base.Controls.Add(listBoxOCCPayments);
		base.Controls.Add(label2);
		base.Controls.Add(btnMoveAllLeft);
		base.Controls.Add(btnMoveLeft);
		base.Controls.Add(btnMoveAllRight);
		base.Controls.Add(btnMoveRight);
		base.Controls.Add(listBoxNormPayments);
		base.Controls.Add(label1);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "AssignPaymentTypesForm";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "Assign Payment Types as Over-the-Counter Collections (OCC)";
		ResumeLayout(false);
		PerformLayout();
	}
}
