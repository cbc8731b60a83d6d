/*
 * Shows a modal dialog in which the user picks providers and billing types, and turns the choice
 * into serialized settings plus a one-line description. Launch builds the form with any saved
 * settings. The Load handler copies those settings onto the two list controls. When the dialog
 * closes with OK, UpdateDataSettings reads the controls into a new settings object, which is then
 * described and serialized. On Cancel, Launch returns null and an empty description.
 */
#region References

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.AccountAPI.Late_Charges.Managers;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Core.List;

#endregion

namespace Rallato.AccountAPI.Late_Charges.Forms
{
  public class ApplyLateCharges : Form
  {
    #region Data Members

    /// <summary>
    /// Starts as the settings passed to the constructor, which may be null. After OK it is replaced
    /// by the object that UpdateDataSettings builds.
    /// </summary>
    private ApplyLateChargesData _ApplyLateChargesData;
    private bool m_listBoxChanging = false;

    private IContainer components = null;
    private ProviderListControl _providerListControl;
    private SimpleAllListControl _billingTypeListControl;
    private Label label1;
    private Label label2;
    private Button OkBtn;
    private Button CancelBtn;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates the dialog.
    /// </summary>
    /// <param name="data">The data (optional)</param>
    public ApplyLateCharges(ApplyLateChargesData data)
    {
      InitializeComponent();

      // Only stored here. The controls are filled in the Load handler, which runs once ShowDialog
      // shows the form.
      _ApplyLateChargesData = data;

      // List data for providers and bill types
      _providerListControl.DataSourceProvider = new ProviderStaffDataProvider(EUserFilter.PrimarySecondaryStaff);
      // this displays a checkbox on the left hand side.  Use "All"
      _providerListControl.AllChecked = true;

      _billingTypeListControl.DataSourceProvider = new BillingTypeDataProvider();
      // Both lists default to "All". When saved settings exist, ApplyDataSettings overwrites these
      // defaults during Load.
      _billingTypeListControl.AllChecked = true;
    }

    /// <summary>
    /// This method is called from the manager to populate the Apply Late Charges dialog box.
    /// </summary>
    /// <param name="applyLateChargesData">Data for defaults</param>
    /// <param name="lineDescription">Task line description that is displayed in
    /// Scheduler PELNERO.</param>
    /// <returns></returns>
    public static byte[] Launch(ApplyLateChargesData applyLateChargesData, out string lineDescription)
    {
      byte[] data = null;
      lineDescription = string.Empty;

      ApplyLateCharges thisDialog = new ApplyLateCharges(applyLateChargesData);
      // The OK and Cancel buttons close the dialog through their DialogResult properties, so
      // DialogResult.OK here means the user pressed OK.
      if (thisDialog.ShowDialog() == DialogResult.OK)
      {
        // Must run before the next two calls, because both read the settings object that this call
        // replaces.
        thisDialog.UpdateDataSettings();
        lineDescription = thisDialog._ApplyLateChargesData.BuildLineDescription();
        data = thisDialog._ApplyLateChargesData.Serialize();
      }
      // Runs only after the results have been read from the form, on both the OK and the Cancel
      // path.
      thisDialog.Dispose();
      return data;
    }

    /// <summary>
    /// This method updates the data members to be used for the line description.
    /// </summary>
    private void UpdateDataSettings()
    {
      // Update member variable based on the dialog values. This will be used
      // to build the line description and serialize the data for saving into the db.
      ApplyLateChargesData oData = new ApplyLateChargesData();

      // A new object is filled instead of the caller's one, so nothing the caller passed to Launch
      // is changed here.
      oData.SelAllProviders = _providerListControl.AllChecked;
      oData.ProvidersString = _providerListControl.SelectedItemsAsString();

      oData.SelAllBillTypes = _billingTypeListControl.AllChecked;
      oData.BillTypesList.Clear();

      foreach (byte b in _billingTypeListControl.SelectedIds)
      {
        oData.BillTypesList.Add(b);
      }
      _ApplyLateChargesData = oData;
    }

    #endregion

    #region Even Handling

    private void ApplyLateCharges_Load(object sender, EventArgs e)
    {
      if (_ApplyLateChargesData != null)
      {
        ApplyDataSettings(ref _ApplyLateChargesData);
      }
    }

    private void ApplyDataSettings(ref ApplyLateChargesData applyLateChargesData)
    {
      // If the saved object has no bill-type list, no saved value is applied, not even the
      // provider selection, and the controls keep their "All" defaults.
      if (applyLateChargesData.BillTypesList != null)
      {
        this._providerListControl.AllChecked = applyLateChargesData.SelAllProviders;
        this._providerListControl.SetSelectedItemsFromString(applyLateChargesData.ProvidersString);

        this._billingTypeListControl.AllChecked = applyLateChargesData.SelAllBillTypes;
        // Specific bill-type ids are restored only when "All" was not saved. Otherwise the
        // AllChecked flag alone decides.
        if (!applyLateChargesData.SelAllBillTypes)
          this._billingTypeListControl.SelectedIds = applyLateChargesData.BillTypesList;
      }
    }

    /// <summary>
    /// This method closes the form.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Okbtn_Click(object sender, EventArgs e)
    {
      // Close this form
      Close();
    }

    /// <summary>
    /// This method closes the form.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Cancelbtn_Click(object sender, EventArgs e)
    {
      // Close this form
      Close();
    }

    /// <summary>
    /// ListBoxIndexChanged
    /// </summary>
    /// <param name="checkBoxAll"></param>
    /// <param name="theListBox"></param>
    private void ListBoxIndexChanged(CheckBox checkBoxAll, ListBox theListBox)
    {
      if (!m_listBoxChanging)
      {
        m_listBoxChanging = true;
        ListBox.SelectedIndexCollection indexes = theListBox.SelectedIndices;
        if (indexes.Count == theListBox.Items.Count)
        {
          checkBoxAll.Checked = true;
        }
        else
        {
          checkBoxAll.Checked = false;
        }
        m_listBoxChanging = false;

        if (indexes.Count == 0)
        {
          checkBoxAll.Checked = true;
        }
      }

    }

    private void CheckBoxChanged(CheckBox checkBoxAll, ListBox theListBox)
    {
      if (!m_listBoxChanging)
      {
        m_listBoxChanging = true;
        // if checkBoxAll is checked, add all elements
        // otherwise remove all elements
        if (checkBoxAll.Checked)
        {
          for (int i = 0; i < theListBox.Items.Count; i++)
          {
            theListBox.SetSelected(i, true);
          }

        }
        else
        {
          for (int i = 0; i < theListBox.Items.Count; i++)
          {
            theListBox.SetSelected(i, false);
          }
          // Since none could not be selected, set first one to selected.
          if (theListBox.Items.Count > 0)
          {
            theListBox.SetSelected(0, true);
          }
        }
        m_listBoxChanging = false;
      }
    }

    #endregion

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Only the Load handler is attached here. Neither button has a Click handler wired, so closing
    /// relies on each button's DialogResult.
    /// </summary>
    private void InitializeComponent()
    {
      this._providerListControl = new ProviderListControl();
      this._billingTypeListControl = new SimpleAllListControl();
      this.label1 = new Label();
      this.label2 = new Label();
      this.OkBtn = new Button();
      this.CancelBtn = new Button();
      this.SuspendLayout();
      // 
      // _providerListControl
      // 
      this._providerListControl.AllowGroups = true;
      this._providerListControl.Location = new Point(13, 27);
      this._providerListControl.Name = "_providerListControl";
      this._providerListControl.ShowHeaders = ColumnHeaderStyle.Clickable;
      this._providerListControl.Size = new Size(307, 213);
      this._providerListControl.SmallImageList = null;
      this._providerListControl.TabIndex = 1;
      this._providerListControl.ShowInactiveProviderButton = false;
      // 
      // _billingTypeListControl
      // 
      this._billingTypeListControl.AllowGroups = false;
      this._billingTypeListControl.Location = new Point(13, 268);
      this._billingTypeListControl.Name = "_billingTypeListControl";
      this._billingTypeListControl.ShowHeaders = ColumnHeaderStyle.Clickable;
      this._billingTypeListControl.Size = new Size(307, 213);
      this._billingTypeListControl.SmallImageList = null;
      this._billingTypeListControl.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(13, 249);
      this.label1.Name = "label1";
      this.label1.Size = new Size(94, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "Select &Billing Type";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(16, 8);
      this.label2.Name = "label2";
      this.label2.Size = new Size(79, 13);
      this.label2.TabIndex = 0;
      this.label2.Text = "Select &Provider";
      // 
      // OkBtn
      // 
      this.OkBtn.DialogResult = DialogResult.OK;
      this.OkBtn.Location = new Point(164, 491);
      this.OkBtn.Name = "OkBtn";
      this.OkBtn.Size = new Size(75, 23);
      this.OkBtn.TabIndex = 4;
      this.OkBtn.Text = "OK";
      this.OkBtn.UseVisualStyleBackColor = true;
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = DialogResult.Cancel;
      this.CancelBtn.Location = new Point(245, 491);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new Size(75, 23);
      this.CancelBtn.TabIndex = 5;
      this.CancelBtn.Text = "Cancel";
      this.CancelBtn.UseVisualStyleBackColor = true;
      // 
      // ApplyLateCharges
      // 
      this.ClientSize = new Size(332, 524);
      this.ControlBox = false;
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.OkBtn);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._billingTypeListControl);
      this.Controls.Add(this._providerListControl);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ApplyLateCharges";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Apply Late Charges";
      this.Load += new EventHandler(this.ApplyLateCharges_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
