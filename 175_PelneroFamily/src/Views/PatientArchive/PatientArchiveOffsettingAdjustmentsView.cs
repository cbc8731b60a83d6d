/*
 * Shows a wizard page with two read-only lists: offsetting adjustments per patient, and a family's
 * balances per provider. Callers fill the page through the OffsettingAdjustments and
 * FamilyProviderBalances properties. Each list renders its rows through the column setup in
 * InitializeComponent and the aspect getters the constructor attaches. The page's NavigatedTo and
 * NavigatedFrom events are passed through to the wizard base class.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using System.Linq;
using System.Collections.Generic;

using Rallato.Common.MVPCore;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Controls.Welvavel;
using Pelnero.Family.Models;
using Pelnero.Family.Properties;

#endregion

namespace Pelnero.Family.Views.PatientArchive
{
    public class PatientArchiveOffsettingAdjustmentsView : WizardPageUserControl, IPatientArchiveOffsettingAdjustmentsView
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because the labels and columns are null until it
        /// creates them. The resource texts then replace the designer placeholders. The amount and
        /// balance columns have no getter because they read their values through AspectName.
        /// </summary>
        public PatientArchiveOffsettingAdjustmentsView()
        {
            this.InitializeComponent();

            this._headerLabel.Text                                               = Resources.PatientArchiveWizardOffsettingAdjustmentsWarning;
            this._providerBalanceLabel.Text                                      = Properties.Resources.ViewProviderBalancesText;
            this._guarantorHintLabel.Text                                        = Properties.Resources.ViewGuarantorHintText;
            this._patientColumn.Text                                             = Properties.Resources.ViewNameText;
            this._descriptionColumn.Text                                         = Properties.Resources.ViewDescriptionText;
            this._amountColumn.Text                                              = Properties.Resources.ViewAmountText;
            this._providerColumn.Text                                            = Properties.Resources.ViewProviderText;
            this._providerBalancesProviderColumn.Text                            = Properties.Resources.ViewProviderText;
            this._accountBalanceColumn.Text                                      = Properties.Resources.ViewAccountBalanceText;
            this._patientColumn.AspectGetter                                    += this.PatientNameAspectGetter;
            this._providerColumn.AspectGetter                                   += this.ProviderIdAspectGetter;
            this._descriptionColumn.AspectGetter                                += this.AdjustmentTypeAspectGetter;
            this._providerBalancesProviderColumn.AspectGetter                   += this.ProviderBalanceIdAspectGetter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter casts with as, so it returns null whenever the list's Objects is not a
        /// sequence of OffsettingAdjustmentInfo.
        /// </summary>
        public IEnumerable<OffsettingAdjustmentInfo> OffsettingAdjustments
        {
            get { return this._adjustmentsList.Objects as IEnumerable<OffsettingAdjustmentInfo>; }
            set { this._adjustmentsList.Objects = value; }
        }

        public IEnumerable<ProviderBalance> FamilyProviderBalances
        {
            get { return this._providerBalancesList.Objects as IEnumerable<ProviderBalance>; }
            // OrderBy sorts by provider id before binding, so the balances list shows providers in
            // id order. A null element, or an element whose Provider is null, sorts first with a
            // null key. Assigning a null sequence throws.
            set { this._providerBalancesList.Objects = value.OrderBy(i => i?.Provider?.Id); }
        }

        /// <summary>
        /// Both events are implemented explicitly and forward to the base page's events, so a
        /// handler added through IWizardPageView is attached to the base class.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add { base.NavigatedFrom += value; }
            remove { base.NavigatedFrom -= value; }
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add { base.NavigatedTo += value; }
            remove { base.NavigatedTo -= value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prefixes the type's description with "+" for charge types and "-" for all others. For
        /// example, a non-charge type described as "Discount" shows "- Discount". A row that is not
        /// an OffsettingAdjustmentInfo, or has no Type, shows an empty string.
        /// </summary>
        private object AdjustmentTypeAspectGetter(object rowObject)
        {
            var result          = string.Empty;
            var adjustmentType  = (rowObject as OffsettingAdjustmentInfo)?.Type;

            if (adjustmentType != null)
            {
                result = string.Format("{0} {1}", (adjustmentType.IsChargeType ? "+" : "-"), adjustmentType.Description);
            }

            return result;
        }

        /// <summary>
        /// Returns the adjustment provider's DisplayString, or null when that row has no Provider.
        /// A row of any other type gets an empty string.
        /// </summary>
        private object ProviderIdAspectGetter(object rowObject)
        {
            var result = string.Empty;

            if (rowObject is OffsettingAdjustmentInfo offsettingAdjustmentInfo)
            {
                result = offsettingAdjustmentInfo.Provider?.DisplayString;
            }

            return result;
        }

        /// <summary>
        /// Returns the DisplayString of the balance row's provider, which also fills the balances
        /// list's provider column; it is null when Provider is null. Rows that are not
        /// ProviderBalance get an empty string.
        /// </summary>
        private object ProviderBalanceIdAspectGetter(object rowObject)
        {
            var result = string.Empty;

            if (rowObject is ProviderBalance providerBalanceInfo)
            {
                result = providerBalanceInfo.Provider?.DisplayString;
            }

            return result;
        }

        /// <summary>
        /// Returns the patient's DisplayName for an adjustment row. An adjustment with no patient
        /// yields null, and any other row type yields an empty string.
        /// </summary>
        private object PatientNameAspectGetter(object rowObject)
        {
            var result = string.Empty;

            if (rowObject is OffsettingAdjustmentInfo offsettingAdjustmentInfo)
            {
                IDisplayPatient patient = offsettingAdjustmentInfo.Patient;

                if (patient != null)
                {
                    result = patient.DisplayName;
                }
                else
                {
                    result = offsettingAdjustmentInfo.Patient?.GetFullName();
                }
            }

            return result;
        }

        /// <summary>
        /// The designer container is released only on an explicit dispose (disposing true), before
        /// the base class disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && null != this.components)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column, six-row table in this order: header, adjustments list, guarantor
        /// hint, separator, balances label and balances list. The two lists share the free height
        /// 60/40, and the other rows size to their content.
        /// </summary>
        private void InitializeComponent()
        {
			Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
			Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine2 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
			this._headerLabel = new System.Windows.Forms.Label();
			this._mainTableLayoutPane = new System.Windows.Forms.TableLayoutPanel();
			this._adjustmentsList = new Rallato.Controls.Welvavel.WelvavelControl();
			this._patientColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._amountColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._providerColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._providerBalancesList = new Rallato.Controls.Welvavel.WelvavelControl();
			this._providerBalancesProviderColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._accountBalanceColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._providerBalanceLabel = new System.Windows.Forms.Label();
			this._middleSeparator = new System.Windows.Forms.Label();
			this._guarantorHintLabel = new System.Windows.Forms.Label();
			this._mainTableLayoutPane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._adjustmentsList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._providerBalancesList)).BeginInit();
			this.SuspendLayout();
			// 
			// _headerLabel
			// 
			this._headerLabel.AutoSize = true;
			this._headerLabel.Location = new System.Drawing.Point(3, 0);
			this._headerLabel.Name = "_headerLabel";
			this._headerLabel.Size = new System.Drawing.Size(181, 13);
			this._headerLabel.TabIndex = 0;
			this._headerLabel.Text = "<offsetting adjustments warning text>";
			// 
			// _mainTableLayoutPane
			// 
			this._mainTableLayoutPane.ColumnCount = 1;
			this._mainTableLayoutPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._mainTableLayoutPane.Controls.Add(this._headerLabel, 0, 0);
			this._mainTableLayoutPane.Controls.Add(this._adjustmentsList, 0, 1);
			this._mainTableLayoutPane.Controls.Add(this._providerBalancesList, 0, 5);
			this._mainTableLayoutPane.Controls.Add(this._providerBalanceLabel, 0, 4);
			this._mainTableLayoutPane.Controls.Add(this._middleSeparator, 0, 3);
			this._mainTableLayoutPane.Controls.Add(this._guarantorHintLabel, 0, 2);
			this._mainTableLayoutPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainTableLayoutPane.Location = new System.Drawing.Point(18, 18);
			this._mainTableLayoutPane.Name = "_mainTableLayoutPane";
			this._mainTableLayoutPane.RowCount = 6;
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._mainTableLayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this._mainTableLayoutPane.Size = new System.Drawing.Size(730, 458);
			this._mainTableLayoutPane.TabIndex = 1;
			// 
			// _adjustmentsList
			// 
			this._adjustmentsList.AllColumns.Add(this._patientColumn);
			this._adjustmentsList.AllColumns.Add(this._descriptionColumn);
			this._adjustmentsList.AllColumns.Add(this._amountColumn);
			this._adjustmentsList.AllColumns.Add(this._providerColumn);
			this._adjustmentsList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this._adjustmentsList.CellEditEnterChangesRows = true;
			this._adjustmentsList.CellEditKeyEngine = cellEditKeyEngine1;
			this._adjustmentsList.CheckBoxes = false;
			this._adjustmentsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._patientColumn,
            this._descriptionColumn,
            this._amountColumn,
            this._providerColumn});
			this._adjustmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._adjustmentsList.FocusedItem = null;
			this._adjustmentsList.FullRowSelect = true;
			this._adjustmentsList.GrandTotalTextDefault = null;
			this._adjustmentsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._adjustmentsList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._adjustmentsList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._adjustmentsList.Location = new System.Drawing.Point(3, 16);
			this._adjustmentsList.MultiRowSelect = true;
			this._adjustmentsList.Name = "_adjustmentsList";
			this._adjustmentsList.ShowGroups = true;
			this._adjustmentsList.Size = new System.Drawing.Size(724, 240);
			this._adjustmentsList.SubTotalTextDefault = null;
			this._adjustmentsList.TabIndex = 1;
			this._adjustmentsList.TileSize = new System.Drawing.Size(0, 0);
			this._adjustmentsList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._adjustmentsList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._adjustmentsList.UseAlternatingBackColors = true;
			this._adjustmentsList.View = System.Windows.Forms.View.Details;
			// 
			// _patientColumn
			// 
			this._patientColumn.MinimumWidth = 3;
			this._patientColumn.Text = "<name>";
			this._patientColumn.Width = 180;
			// 
			// _descriptionColumn
			// 
			this._descriptionColumn.FillsFreeSpace = true;
			this._descriptionColumn.MinimumWidth = 3;
			this._descriptionColumn.Text = "<description>";
			this._descriptionColumn.Width = 425;
			// 
			// _amountColumn
			// 
			this._amountColumn.AspectName = "Amount";
			this._amountColumn.AspectToStringFormat = "{0:0.00}";
			this._amountColumn.MinimumWidth = 3;
			this._amountColumn.Text = "<amount>";
			this._amountColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._amountColumn.Width = 55;
			// 
			// _providerColumn
			// 
			this._providerColumn.MinimumWidth = 3;
			this._providerColumn.Text = "<provider>";
			this._providerColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// _providerBalancesList
			// 
			this._providerBalancesList.AllColumns.Add(this._providerBalancesProviderColumn);
			this._providerBalancesList.AllColumns.Add(this._accountBalanceColumn);
			this._providerBalancesList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this._providerBalancesList.AutoSize = true;
			this._providerBalancesList.CellEditEnterChangesRows = true;
			this._providerBalancesList.CellEditKeyEngine = cellEditKeyEngine2;
			this._providerBalancesList.CheckBoxes = false;
			this._providerBalancesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._providerBalancesProviderColumn,
            this._accountBalanceColumn});
			this._providerBalancesList.Dock = System.Windows.Forms.DockStyle.Left;
			this._providerBalancesList.FocusedItem = null;
			this._providerBalancesList.FullRowSelect = true;
			this._providerBalancesList.GrandTotalTextDefault = null;
			this._providerBalancesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._providerBalancesList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._providerBalancesList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._providerBalancesList.Location = new System.Drawing.Point(3, 296);
			this._providerBalancesList.MinimumSize = new System.Drawing.Size(350, 0);
			this._providerBalancesList.MultiRowSelect = true;
			this._providerBalancesList.Name = "_providerBalancesList";
			this._providerBalancesList.ShowGroups = false;
			this._providerBalancesList.Size = new System.Drawing.Size(350, 159);
			this._providerBalancesList.SubTotalTextDefault = null;
			this._providerBalancesList.TabIndex = 2;
			this._providerBalancesList.TileSize = new System.Drawing.Size(0, 0);
			this._providerBalancesList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._providerBalancesList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._providerBalancesList.UseAlternatingBackColors = true;
			this._providerBalancesList.View = System.Windows.Forms.View.Details;
			// 
			// _providerBalancesProviderColumn
			// 
			this._providerBalancesProviderColumn.MinimumWidth = 3;
			this._providerBalancesProviderColumn.Text = "<provider>";
			this._providerBalancesProviderColumn.Width = 80;
			// 
			// _accountBalanceColumn
			// 
			this._accountBalanceColumn.AspectName = "Balance";
			this._accountBalanceColumn.AspectToStringFormat = "{0:0.00}";
			this._accountBalanceColumn.FillsFreeSpace = true;
			this._accountBalanceColumn.MinimumWidth = 3;
			this._accountBalanceColumn.Text = "<account balance>";
			this._accountBalanceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._accountBalanceColumn.Width = 266;
			// 
			// _providerBalanceLabel
			// 
			this._providerBalanceLabel.AutoSize = true;
			this._providerBalanceLabel.Location = new System.Drawing.Point(3, 280);
			this._providerBalanceLabel.Name = "_providerBalanceLabel";
			this._providerBalanceLabel.Size = new System.Drawing.Size(103, 13);
			this._providerBalanceLabel.TabIndex = 3;
			this._providerBalanceLabel.Text = "<provider balances>";
			// 
			// _middleSeparator
			// 
			this._middleSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._middleSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
			this._middleSeparator.Location = new System.Drawing.Point(3, 275);
			this._middleSeparator.Margin = new System.Windows.Forms.Padding(3);
			this._middleSeparator.Name = "_middleSeparator";
			this._middleSeparator.Size = new System.Drawing.Size(724, 2);
			this._middleSeparator.TabIndex = 4;
			// 
			// _guarantorHintLabel
			// 
			this._guarantorHintLabel.AutoSize = true;
			this._guarantorHintLabel.Location = new System.Drawing.Point(3, 259);
			this._guarantorHintLabel.Name = "_guarantorHintLabel";
			this._guarantorHintLabel.Size = new System.Drawing.Size(84, 13);
			this._guarantorHintLabel.TabIndex = 5;
			this._guarantorHintLabel.Text = "<guarantor hint>";
			// 
			// PatientArchiveOffsettingAdjustmentsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._mainTableLayoutPane);
			this.MinimumSize = new System.Drawing.Size(450, 340);
			this.Name = "PatientArchiveOffsettingAdjustmentsView";
			this.Padding = new System.Windows.Forms.Padding(18, 18, 3, 3);
			this.Size = new System.Drawing.Size(751, 479);
			this._mainTableLayoutPane.ResumeLayout(false);
			this._mainTableLayoutPane.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._adjustmentsList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._providerBalancesList)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// These controls are created by InitializeComponent and stay null until it has run.
		/// </summary>
		private System.Windows.Forms.Label _headerLabel;
		private System.Windows.Forms.TableLayoutPanel _mainTableLayoutPane;
        private WelvavelControl _adjustmentsList;
        private WelvavelControl _providerBalancesList;
        private Label _providerBalanceLabel;
        private Label _middleSeparator;
        private Label _guarantorHintLabel;
        private OLVColumn _patientColumn;
        private OLVColumn _descriptionColumn;
        private OLVColumn _amountColumn;
		private OLVColumn _providerColumn;
        private OLVColumn _providerBalancesProviderColumn;
        private OLVColumn _accountBalanceColumn;

        #endregion
    }
}
