/*
 * Wizard page that hosts the shared allocate-balances settings control. When the page loads, it
 * binds the wizard's Next button to the view model's CanNext, so the page controls whether the
 * user can move on.
 */
namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    using System;
    using Rallato.Common.MVPCore;
    using Rallato.Common.MVPCore.Forms;
    using Rallato.Controls.Core.Panels.Wizard;
    using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
    using Rallato.AccountAPI.Settings.Views;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AllocateBalancesView : WizardPageUserControl, IWizardPageView
    {
        private IContainer components;
        private Rallato.AccountAPI.Settings.Views.AllocateBalancesView _allocateBalancesView;

        public AllocateBalancesView()
        {
            this.InitializeComponent();
        }

        #region IView implementation
        /// <summary>
        /// The explicit interface events forward to the base class's events, so presenters that
        /// subscribe through IWizardPageView receive this page's navigation events.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add { this.NavigatedFrom += value; }
            remove { this.NavigatedFrom -= value; }
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add { this.NavigatedTo += value; }
            remove { this.NavigatedTo -= value; }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If DataContext is not an InactivateProviderViewModel, the as cast passes null as the
            // binding source's data.
            BindingSource dataContext = new BindingSource(this.DataContext as InactivateProviderViewModel, null);
            // The Next button is shared by the wizard's pages, so any earlier Enabled binding is
            // removed first. WinForms throws when a second binding targets the same property.
            this.Page?.Wizard?.NextButton?.DataBindings.Clear();
            // DataSourceUpdateMode.Never makes the binding one-way, from CanNext to the button.
            this.Page?.Wizard?.NextButton?.DataBindings.Add("Enabled", dataContext, "CanNext", false, DataSourceUpdateMode.Never);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The nested control starts with no data context or adjustments, and its itemize option is
        /// both hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this._allocateBalancesView = new Rallato.AccountAPI.Settings.Views.AllocateBalancesView();
            this.SuspendLayout();
            #region AllocateBalancesView properties
            this._allocateBalancesView.AutoSize = true;
            this._allocateBalancesView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._allocateBalancesView.ChargeAdjustment = null;
            this._allocateBalancesView.CreditAdjustment = null;
            this._allocateBalancesView.DataContext = null;
            this._allocateBalancesView.Dock = DockStyle.Top;
            this._allocateBalancesView.IsItemizeAllocationAdjustmentsEnabled = false;
            this._allocateBalancesView.IsItemizeAllocationAdjustmentsVisible = false;
            this._allocateBalancesView.Location = new Point(0, 0);
            this._allocateBalancesView.MinimumSize = new Size(0, 140);
            this._allocateBalancesView.Name = "_allocateBalancesView";
            this._allocateBalancesView.Size = new Size(696, 140);
            this._allocateBalancesView.TabIndex = 0;
            this._allocateBalancesView.Text = "Allocate Balances Settings";
            #endregion

            #region AllocateBalancesView properties
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._allocateBalancesView);
            this.Name = "AllocateBalancesView";
            this.Size = new Size(696, 420);
            #endregion

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
