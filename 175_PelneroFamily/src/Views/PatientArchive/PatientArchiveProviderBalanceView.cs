namespace Pelnero.Family.Views.PatientArchive;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Rallato.Common.MVPCore;
using Rallato.Controls.Welvavel;

using Models;

public partial class PatientArchiveProviderBalanceView : IPatientArchiveProviderBalanceView
{
    public PatientArchiveProviderBalanceView()
    {
        this.InitializeComponent();
        // Runs after InitializeComponent because it writes to the labels and columns that call
        // creates.
        this.InitializeStrings();

        // delegates
        this._providerColumn.AspectGetter = PrivderAspectGetter;
    }

    public IEnumerable<ProviderBalance> Balances
    {
        // Returns null if the list holds objects that are not an IEnumerable of ProviderBalance.
        get => this._providerBalancesList.Objects as IEnumerable<ProviderBalance>;
        // Rows are sorted by Provider before display, so Provider must be comparable; a null value
        // throws here.
        set => this._providerBalancesList.Objects = value.OrderBy(b => b.Provider);
    }

    public decimal TotlaBalance
    {
        // Reads back what the setter wrote with "C", so parsing uses currency style under the same
        // current culture; changing the display format or culture between set and get breaks the
        // round trip.
        get => Decimal.Parse(this._patientBalanceAmountLabel.Text, NumberStyles.Currency);
        set => this._patientBalanceAmountLabel.Text = value.ToString("C");
    }

    private void InitializeStrings()
    {
        this._headerLabel.Text = Pelnero.Family.Properties.Resources.PatientArchiveWizardProviderBalancesText;
        this._offsetingAdjustmentLabel.Text = Pelnero.Family.Properties.Resources.PatientArchiveWizardOffsettingAdjustmentHintText;
        this._offsetingAdjustmentTransferHintLabel.Text = Pelnero.Family.Properties.Resources.PatientArchiveWizardOffsettingAdjustmentTransferHintText;
        this._patientBalanceLabel.Text = Pelnero.Family.Properties.Resources.ViewPatientBlanaceText;
        this._providerColumn.Text = Pelnero.Family.Properties.Resources.ViewProviderText;
        this._balanceColumn.Text = Pelnero.Family.Properties.Resources.ViewBalanceText;
    }

    public bool IsOffsetingAdjustmentTransferTextVisible
    {
        get => this._offsetingAdjustmentTransferHintLabel.Visible;
        set => this._offsetingAdjustmentTransferHintLabel.Visible = value;
    }
    
    public bool IsTotalBalanceVisible
    {
        get => this._patientBalanceFlowLayoutPanel.Visible;
        set => this._patientBalanceFlowLayoutPanel.Visible = value;
    }

    private string PrivderAspectGetter(object entity)
    {
        // Rows that are not a ProviderBalance show an empty provider cell.
        string value = String.Empty;
        if (entity is ProviderBalance item)
        {
            value = item.Provider?.DisplayString;
        }

        return value;
    }

    /// <summary>
    /// For every cell tool tip that is about to be shown, examines the item and
    /// if the item's provider is inactive then build a string telling the user
    /// such and direct it to the tool tip's text property to be displayed.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The arguments for the event.</param>
    private void OnProviderBalanceCellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
        // Only looking at cells in the provider column
        if (e.Column == this._providerColumn)
        {
            // Is the provider on the item inactive
            if (e.Item.RowObject is ProviderBalance balanceModel)
            {
                // A null Text leaves the tooltip empty, so only inactive providers show one; the
                // check applies only to the provider column.
                e.Text = balanceModel.Provider?.IsInactive == true ? Pelnero.Family.Properties.Resources.InactiveProviderToolTipString : null;
            }
        }
    }
}
