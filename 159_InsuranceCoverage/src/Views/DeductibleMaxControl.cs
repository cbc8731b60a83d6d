/*
 * Shows deductible and maximum editors for the current and previous year on two tabs, all driven
 * by one view model that Bind hands to each editor. Edits finished in one year's editor refresh
 * the matching editor on the other tab. Alt-key mnemonics forwarded by the view model switch tabs,
 * move focus, or run row commands on the view model's FocusedControl, which the editors' Enter
 * handlers keep up to date. A warning panel at the bottom follows the view model's IsOutOfNetwork
 * flag.
 */
using InsuranceCoverage.Controls;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Properties;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace InsuranceCoverage.Views
{
	public class DeductibleMaxControl : UserControl
	{
		/// <summary>
		/// Set only in Bind; the event handlers below read it without a null check.
		/// </summary>
		private IInsuranceMaxAndDedViewModel _viewModel;

		private IContainer components;
		private Panel panelTabContainer;
		private TabControl tabControl1;
		private TabPage CurrentYearTabPage;
		private FlowLayoutPanel flowLayoutPanel1;
		private DeductiblesCurrentYearCtrl deductibleCurrentYearCtrl;
		private MaximumsCurrentYearCtrl maximumsCurrentYearCtrl;
		private TabPage PreviousYearTabPage;
		private FlowLayoutPanel flowLayoutPanel2;
		private MaximumsPreviousYearCtrl maximumsPreviousYearCtrl;
		private DeductiblesPreviousYearCtrl deductiblePreviousYearCtrl;
		private Panel panelOutOfNetworkWarning;
        private Label labelOonMaxDedWarning;
		private PictureBox pictureBoxOonMaxDedWarning;

		public DeductibleMaxControl()
		{
			InitializeComponent();
		}

		public void Bind(IInsuranceMaxAndDedViewModel viewModel)
		{
			_viewModel = viewModel;
			deductibleCurrentYearCtrl.Bind(_viewModel);
			deductiblePreviousYearCtrl.Bind(_viewModel);
			maximumsCurrentYearCtrl.Bind(_viewModel);
			maximumsPreviousYearCtrl.Bind(_viewModel);

			deductibleCurrentYearCtrl.EditFinished += Deductible_EditFinished;
			deductiblePreviousYearCtrl.EditFinished += Deductible_EditFinished;
			maximumsCurrentYearCtrl.EditFinished += Maximum_EditFinished;
			maximumsPreviousYearCtrl.EditFinished += Maximum_EditFinished;
			_viewModel.PassingMnemonicsEvent += _viewModel_PassingMnemonicsEvent;

			HideTabsAsNeeded();
			// Default target for the Alt+A, Alt+D and Alt+E row commands until an editor's Enter
			// handler replaces it.
			_viewModel.FocusedControl = deductibleCurrentYearCtrl;
			// Ties the warning panel's Visible property to IsOutOfNetwork.
			BindingHelper.CreateBinding(panelOutOfNetworkWarning.DataBindings, "Visible", _viewModel, nameof(_viewModel.IsOutOfNetwork));
		}

		/// <summary>
		/// A finished edit on either year's maximums repaints the other year's; any sender other
		/// than the current-year editor counts as the previous-year one.
		/// </summary>
		private void Maximum_EditFinished(object sender, EventArgs e)
		{
			if(sender == maximumsCurrentYearCtrl)
			{
				maximumsPreviousYearCtrl.Refresh();
			}
			else
			{
				maximumsCurrentYearCtrl.Refresh();
			}
		}
		
		/// <summary>
		/// Same pairing as for maximums, applied to the two deductible editors.
		/// </summary>
		private void Deductible_EditFinished(object sender, EventArgs e)
		{
			if(sender == deductibleCurrentYearCtrl)
			{
				deductiblePreviousYearCtrl.Refresh();
			}
			else
			{
				deductibleCurrentYearCtrl.Refresh();
			}
		}

		internal void EnableClaimDedMode()
		{
			deductibleCurrentYearCtrl.EnableClaimDedMode();
			deductiblePreviousYearCtrl.EnableClaimDedMode();
			maximumsCurrentYearCtrl.EnableClaimDedMode();
			maximumsPreviousYearCtrl.EnableClaimDedMode();
		}

		private void HideTabsAsNeeded()
		{
			// if HideTabControls is true, move the tab control up 
			// to hide the labels of the tabs from the viewing area
			if (_viewModel.HideTabControls)
			{
				// The tab pages start at y 22 inside the tab control, so a y of -22 puts the page
				// content at 0 and the tab strip above the container panel's top edge.
				tabControl1.Location = new System.Drawing.Point(3, -22);
			}
		}

		//Keyboard mnemonics for control
		private void _viewModel_PassingMnemonicsEvent(KeyEventArgs keyEventArgs)
		{
			//Current Year TabPage: Alt + N
			if(keyEventArgs.KeyCode == Keys.N)
			{
				// Index 0 is CurrentYearTabPage and 1 is PreviousYearTabPage, the order they are
				// added in InitializeComponent.
				tabControl1.SelectedIndex = 0;
			}
			//Previous Year TabPage: Alt + P
			else if (keyEventArgs.KeyCode == Keys.P)
			{
				tabControl1.SelectedIndex = 1;
			}
			//Deductibles: Alt + L (Deductibles is a better mnemonic, but unfortunately, D is used for deleting a row.)
			else if (keyEventArgs.KeyCode == Keys.L)
			{
				// Any index other than 0 is treated as the previous-year tab; focusing the editor
				// raises its Enter handler, which updates FocusedControl.
				if (tabControl1.SelectedIndex == 0)
				{
					deductibleCurrentYearCtrl.Focus();
				}
				else
				{
					deductiblePreviousYearCtrl.Focus();
				}
			}
			//Maximums: Alt + X
			else if (keyEventArgs.KeyCode == Keys.X)
			{
				if (tabControl1.SelectedIndex == 0)
				{
					maximumsCurrentYearCtrl.Focus();
				}
				else
				{
					maximumsPreviousYearCtrl.Focus();
				}
			}
			//Add a Row: Alt + A
			else if (keyEventArgs.KeyCode == Keys.A)
			{
				// Row commands use FocusedControl, not the selected tab, so after Alt+N or Alt+P
				// they still act on the last entered editor.
				AddRowToFocusedControl();
			}
			//Delete a Row: Alt + D
			else if (keyEventArgs.KeyCode == Keys.D)
			{
				DeleteRowOnFocusedControl();
			}
			//Edit a Row: Alt + E
			else if (keyEventArgs.KeyCode == Keys.E)
			{
				EditRowOnFocusedControl();
			}
		}

		/// <summary>
		/// Does nothing while no editor is recorded as focused.
		/// </summary>
		private void EditRowOnFocusedControl()
		{
			_viewModel.FocusedControl?.EditRow();
		}

		private void DeleteRowOnFocusedControl()
		{
			_viewModel.FocusedControl?.DeleteRow();
		}

		private void AddRowToFocusedControl()
		{
			_viewModel.FocusedControl?.AddRow();
		}

		/// <summary>
		/// Wired in InitializeComponent; each records the entered editor as the row-command target.
		/// </summary>
		private void DeductibleCurrentYearCtrl_Enter(object sender, EventArgs e)
		{
			_viewModel.FocusedControl = deductibleCurrentYearCtrl;
		}

		private void MaximumsCurrentYearCtrl_Enter(object sender, EventArgs e)
		{
			_viewModel.FocusedControl = maximumsCurrentYearCtrl;
		}

		private void DeductiblePreviousYearCtrl_Enter(object sender, EventArgs e)
		{
			_viewModel.FocusedControl = deductiblePreviousYearCtrl;
		}

		private void MaximumsPreviousYearCtrl_Enter(object sender, EventArgs e)
		{
			_viewModel.FocusedControl = maximumsPreviousYearCtrl;
		}

		/// <inheritdoc />
		[SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The warning panel docks to the bottom at 44 pixels high and the tab container fills the
		/// remaining 240 of 284; when the panel is hidden, Fill lets the tabs take its space.
		/// </summary>
		private void InitializeComponent()
        {
            this.panelTabContainer = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.CurrentYearTabPage = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.deductibleCurrentYearCtrl = new InsuranceCoverage.Controls.DeductiblesCurrentYearCtrl();
            this.maximumsCurrentYearCtrl = new InsuranceCoverage.Controls.MaximumsCurrentYearCtrl();
            this.PreviousYearTabPage = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.deductiblePreviousYearCtrl = new InsuranceCoverage.Controls.DeductiblesPreviousYearCtrl();
            this.maximumsPreviousYearCtrl = new InsuranceCoverage.Controls.MaximumsPreviousYearCtrl();
            this.panelOutOfNetworkWarning = new System.Windows.Forms.Panel();
            this.labelOonMaxDedWarning = new System.Windows.Forms.Label();
            this.pictureBoxOonMaxDedWarning = new System.Windows.Forms.PictureBox();
            this.panelTabContainer.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.CurrentYearTabPage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.PreviousYearTabPage.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panelOutOfNetworkWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOonMaxDedWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTabContainer
            // 
            this.panelTabContainer.Controls.Add(this.tabControl1);
            this.panelTabContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabContainer.Location = new System.Drawing.Point(0, 0);
            this.panelTabContainer.Name = "panelTabContainer";
            this.panelTabContainer.Size = new System.Drawing.Size(976, 240);
            this.panelTabContainer.TabIndex = 13;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.CurrentYearTabPage);
            this.tabControl1.Controls.Add(this.PreviousYearTabPage);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(976, 240);
            this.tabControl1.TabIndex = 0;
            // 
            // CurrentYearTabPage
            // 
            this.CurrentYearTabPage.BackColor = System.Drawing.Color.White;
            this.CurrentYearTabPage.Controls.Add(this.flowLayoutPanel1);
            this.CurrentYearTabPage.Location = new System.Drawing.Point(4, 22);
            this.CurrentYearTabPage.Name = "CurrentYearTabPage";
            this.CurrentYearTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CurrentYearTabPage.Size = new System.Drawing.Size(968, 214);
            this.CurrentYearTabPage.TabIndex = 0;
            this.CurrentYearTabPage.Text = "Current Year\'s";
            this.CurrentYearTabPage.ToolTipText = "Current Year\'s (Alt + N)";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.deductibleCurrentYearCtrl);
            this.flowLayoutPanel1.Controls.Add(this.maximumsCurrentYearCtrl);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(962, 208);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // deductibleCurrentYearCtrl
            // 
            this.deductibleCurrentYearCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deductibleCurrentYearCtrl.AutoSize = true;
            this.deductibleCurrentYearCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.deductibleCurrentYearCtrl.BackColor = System.Drawing.SystemColors.Control;
            this.deductibleCurrentYearCtrl.Location = new System.Drawing.Point(0, 3);
            this.deductibleCurrentYearCtrl.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.deductibleCurrentYearCtrl.MinimumSize = new System.Drawing.Size(473, 262);
            this.deductibleCurrentYearCtrl.Name = "deductibleCurrentYearCtrl";
            this.deductibleCurrentYearCtrl.Size = new System.Drawing.Size(473, 262);
            this.deductibleCurrentYearCtrl.TabIndex = 1;
            this.deductibleCurrentYearCtrl.Enter += new System.EventHandler(this.DeductibleCurrentYearCtrl_Enter);
            // 
            // maximumsCurrentYearCtrl
            // 
            this.maximumsCurrentYearCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.maximumsCurrentYearCtrl.AutoSize = true;
            this.maximumsCurrentYearCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.maximumsCurrentYearCtrl.Location = new System.Drawing.Point(476, 3);
            this.maximumsCurrentYearCtrl.MinimumSize = new System.Drawing.Size(473, 262);
            this.maximumsCurrentYearCtrl.Name = "maximumsCurrentYearCtrl";
            this.maximumsCurrentYearCtrl.Size = new System.Drawing.Size(473, 262);
            this.maximumsCurrentYearCtrl.TabIndex = 2;
            this.maximumsCurrentYearCtrl.Enter += new System.EventHandler(this.MaximumsCurrentYearCtrl_Enter);
            // 
            // PreviousYearTabPage
            // 
            this.PreviousYearTabPage.BackColor = System.Drawing.Color.White;
            this.PreviousYearTabPage.Controls.Add(this.flowLayoutPanel2);
            this.PreviousYearTabPage.Location = new System.Drawing.Point(4, 22);
            this.PreviousYearTabPage.Name = "PreviousYearTabPage";
            this.PreviousYearTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PreviousYearTabPage.Size = new System.Drawing.Size(968, 214);
            this.PreviousYearTabPage.TabIndex = 1;
            this.PreviousYearTabPage.Text = "Previous Year\'s";
            this.PreviousYearTabPage.ToolTipText = "Previous Year\'s (Alt + P)";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.deductiblePreviousYearCtrl);
            this.flowLayoutPanel2.Controls.Add(this.maximumsPreviousYearCtrl);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(962, 208);
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // deductiblePreviousYearCtrl
            // 
            this.deductiblePreviousYearCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deductiblePreviousYearCtrl.Location = new System.Drawing.Point(0, 3);
            this.deductiblePreviousYearCtrl.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.deductiblePreviousYearCtrl.MinimumSize = new System.Drawing.Size(473, 262);
            this.deductiblePreviousYearCtrl.Name = "deductiblePreviousYearCtrl";
            this.deductiblePreviousYearCtrl.Size = new System.Drawing.Size(479, 262);
            this.deductiblePreviousYearCtrl.TabIndex = 2;
            this.deductiblePreviousYearCtrl.Enter += new System.EventHandler(this.DeductiblePreviousYearCtrl_Enter);
            // 
            // maximumsPreviousYearCtrl
            // 
            this.maximumsPreviousYearCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maximumsPreviousYearCtrl.Location = new System.Drawing.Point(482, 3);
            this.maximumsPreviousYearCtrl.MinimumSize = new System.Drawing.Size(473, 262);
            this.maximumsPreviousYearCtrl.Name = "maximumsPreviousYearCtrl";
            this.maximumsPreviousYearCtrl.Size = new System.Drawing.Size(473, 262);
            this.maximumsPreviousYearCtrl.TabIndex = 3;
            this.maximumsPreviousYearCtrl.Enter += new System.EventHandler(this.MaximumsPreviousYearCtrl_Enter);
            // 
            // panelOutOfNetworkWarning
            // 
            this.panelOutOfNetworkWarning.Controls.Add(this.labelOonMaxDedWarning);
            this.panelOutOfNetworkWarning.Controls.Add(this.pictureBoxOonMaxDedWarning);
            this.panelOutOfNetworkWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOutOfNetworkWarning.Location = new System.Drawing.Point(0, 240);
            this.panelOutOfNetworkWarning.Name = "panelOutOfNetworkWarning";
            this.panelOutOfNetworkWarning.Size = new System.Drawing.Size(976, 44);
            this.panelOutOfNetworkWarning.TabIndex = 1;
            // 
            // labelOonMaxDedWarning
            // 
            this.labelOonMaxDedWarning.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelOonMaxDedWarning.Location = new System.Drawing.Point(293, 9);
            this.labelOonMaxDedWarning.Name = "labelOonMaxDedWarning";
            this.labelOonMaxDedWarning.Size = new System.Drawing.Size(414, 28);
            this.labelOonMaxDedWarning.TabIndex = 5;
            this.labelOonMaxDedWarning.Text = "Adding, editing, or deleting a Deductible or Maximum type, or a Met or Used amount" +
    " will also update the In-Network information.";
            // 
            // pictureBoxOonMaxDedWarning
            // 
            this.pictureBoxOonMaxDedWarning.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pictureBoxOonMaxDedWarning.Image = global::InsuranceCoverage.Properties.Resources.warning;
            this.pictureBoxOonMaxDedWarning.Location = new System.Drawing.Point(272, 15);
            this.pictureBoxOonMaxDedWarning.Name = "pictureBoxOonMaxDedWarning";
            this.pictureBoxOonMaxDedWarning.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxOonMaxDedWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOonMaxDedWarning.TabIndex = 6;
            this.pictureBoxOonMaxDedWarning.TabStop = false;
            // 
            // DeductibleMaxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelTabContainer);
            this.Controls.Add(this.panelOutOfNetworkWarning);
            this.Name = "DeductibleMaxControl";
            this.Size = new System.Drawing.Size(976, 284);
            this.panelTabContainer.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.CurrentYearTabPage.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.PreviousYearTabPage.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panelOutOfNetworkWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOonMaxDedWarning)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
