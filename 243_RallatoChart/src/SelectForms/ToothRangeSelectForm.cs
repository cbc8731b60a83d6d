/*
 * Shows a small modal dialog that asks for one tooth or a tooth range and returns the chosen
 * teeth. The static Select method builds the form at the cursor, sets up the text box for single
 * or split entry and for the numbering system, and reads the teeth once ShowDialog returns
 * anything but Cancel. Before that, the Closing handler validates the entry and keeps the dialog
 * open while it is incomplete, and the button handlers record whether OK or Use For All was
 * pressed. When a voice provider is initialized, a voice object is attached to the form's
 * activation events.
 */
#region	Usings

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Chart;
using Rallato.Chart.Properties;

using Rallato.Common.Mouth;
using BRIVINO.Interfaces.Voice;
using Rallato.Shared.Nondb;
using Rallato.POAssist.Progress;
using Rallato.Controls.ToothSelectTextBox;
using Rallato.Controls;
using Rallato.Common.Progress;

using BRIVINO.Logging.ApplicationEvents;
#endregion

namespace Rallato.Chart.SelectForms
{
	internal class ToothRangeSelectForm : BaseSelectForm
	{
		/// <summary>
		/// Result of Select; Cancel also covers an entry that could not be read.
		/// </summary>
		public enum ReturnValue { Cancel, OK, UseForAll };

		#region designer variables
		private Infragistics.Win.Misc.UltraButton Accept;
		internal Rallato.Controls.ToothSelectTextBox.ToothSelectTextBox FromRangeSelectorBox;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Set by Select to the form itself; the Closing handler reads the text box through it.
		/// </summary>
		private ToothRangeSelectForm toothSelectForm;
		private Infragistics.Win.Misc.UltraButton UseForAllButton;
		/// <summary>
		/// Set by the click handlers just before the dialog closes; Select turns true into
		/// UseForAll.
		/// </summary>
		private bool m_UseForAll = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Private, so forms are created only through Select.
		/// </summary>
		private ToothRangeSelectForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeVoice();
		}

		internal static ToothRangeSelectForm.ReturnValue Select(bool useRange, string adaCode, out ERallatoToothNumber[] toothNums, EToothNumberingSystem toothNumberingSystem)
		{
			ToothRangeSelectForm SelectForm = new ToothRangeSelectForm();
			System.Drawing.Point point = System.Windows.Forms.Cursor.Position;
			SelectForm.RepositionForm(point);
			SelectForm.Text += "   [" + adaCode + "]";
			// Without a range the box becomes a single field, which also lowers the Closing check
			// from two teeth to one.
			if(!useRange)
			{
				SelectForm.label1.Text = Rallato.Chart.Properties.Resources.EnterToothRange;
				SelectForm.label1.Location = new System.Drawing.Point(50, 16);
				SelectForm.FromRangeSelectorBox.SplitTextBox = false;
			}

			if(toothNumberingSystem == EToothNumberingSystem.US)
			{
				SelectForm.FromRangeSelectorBox.ToothNationality = "us";
			}
			else
			{
				SelectForm.FromRangeSelectorBox.ToothNationality = "international";
			}

			SelectForm.toothSelectForm = SelectForm;
			if(SelectForm.ShowDialog() != DialogResult.Cancel)
			{
				try
				{
					ERallatoToothNumber[] range = SelectForm.FromRangeSelectorBox.GetTeeth;
					// With a range only the ends are kept: five teeth read in give an array of the
					// first and the fifth. A single tooth, or any result when useRange is false,
					// is returned as read.
					if(useRange && range.Length > 1)
					{
						toothNums = new ERallatoToothNumber[]{ range[0], range[range.Length - 1] };
					}
					else
					{
						toothNums = range;
					}

					if(SelectForm.m_UseForAll)
					{
						return ReturnValue.UseForAll;
					}
					else
						return ReturnValue.OK;
				}
				catch
				{
				}
			}
			// Reached on Cancel or when reading the teeth throws; the out array is then empty
			// rather than null.
			toothNums = new ERallatoToothNumber[0];
			return ReturnValue.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}	  
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Accept = new Infragistics.Win.Misc.UltraButton();
			this.FromRangeSelectorBox = new Rallato.Controls.ToothSelectTextBox.ToothSelectTextBox();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.label1 = new System.Windows.Forms.Label();
			this.UseForAllButton = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// Accept
			// 
			this.Accept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Accept.Location = new System.Drawing.Point(16, 80);
			this.Accept.Name = "Accept";
			this.Accept.TabIndex = 1;
			this.Accept.Text = "OK";
			this.Accept.Click += new System.EventHandler(this.Accept_Click);
			// 
			// FromRangeSelectorBox
			// 
			this.FromRangeSelectorBox.LivePatientMouth = null;
			this.FromRangeSelectorBox.Location = new System.Drawing.Point(64, 40);
			this.FromRangeSelectorBox.Name = "FromRangeSelectorBox";
			this.FromRangeSelectorBox.Size = new System.Drawing.Size(56, 24);
			this.FromRangeSelectorBox.SplitTextBox = true;
			this.FromRangeSelectorBox.TabIndex = 0;
			this.FromRangeSelectorBox.ToothNationality = "US";
			this.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftText = "";
			this.FromRangeSelectorBox.ToothSelectionTextboxSplitRightText = "";
			this.FromRangeSelectorBox.ToothSelectionTextboxText = "";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.TabIndex = 1;
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(104, 80);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "Cancel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(41, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 19;
			this.label1.Text = "Enter a Tooth Range:";
			// 
			// UseForAllButton
			// 
			this.UseForAllButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.UseForAllButton.Location = new System.Drawing.Point(16, 104);
			this.UseForAllButton.Name = "UseForAllButton";
			this.UseForAllButton.Size = new System.Drawing.Size(163, 23);
			this.UseForAllButton.TabIndex = 1;
			this.UseForAllButton.Text = "Us&e For All";
			this.UseForAllButton.Click += new System.EventHandler(this.UseForAllButton_Click);
			// 
			// ToothRangeSelectForm
			// 
			this.AcceptButton = this.Accept;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(194, 136);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.Accept);
			this.Controls.Add(this.FromRangeSelectorBox);
			this.Controls.Add(this.UseForAllButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ToothRangeSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Enter Tooth Range";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ToothRangeSelectForm_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Resets the flag so an OK click returns OK; the button's own DialogResult closes the
		/// form.
		/// </summary>
		internal void Accept_Click(object sender, System.EventArgs e)
		{
			m_UseForAll = false;
		}

		internal void UseForAllButton_Click(object sender, System.EventArgs e)
		{
			m_UseForAll = true;
		}

		/// <summary>
		/// Runs on every close; for any result but Cancel it validates the entry and sets e.Cancel
		/// to keep the dialog open: a split box needs at least two teeth, a single box at least
		/// one.
		/// </summary>
		private void ToothRangeSelectForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(DialogResult != DialogResult.Cancel)
			{
				try
				{
					ERallatoToothNumber[] range = toothSelectForm.FromRangeSelectorBox.GetTeeth;
					if (toothSelectForm.FromRangeSelectorBox.SplitTextBox)
					{
						if (range.Length < 2)
						{
							if (toothSelectForm.FromRangeSelectorBox.ToothNationality.Equals("INTERNATIONAL"))
							{
								Pelnero.Common.Helpers.RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.EnterInternationalToothRange, Rallato.Chart.Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK);
							}
							else
							{
								Pelnero.Common.Helpers.RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.EnterUSToothRange, Rallato.Chart.Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK);
							}

							e.Cancel = true;
						}
					}
					else if (range.Length == 0)
					{
						if (toothSelectForm.FromRangeSelectorBox.ToothNationality.Equals("INTERNATIONAL"))
						{
							Pelnero.Common.Helpers.RallatoMessageBox.Show("Please enter a tooth or tooth range.\n  11-18, 21-28, 31-38, 41-48", Rallato.Chart.Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK);
						}
						else
						{
							Pelnero.Common.Helpers.RallatoMessageBox.Show(Rallato.Chart.Properties.Resources.EnterUSToothNumber, Rallato.Chart.Properties.Resources.PelneroDentalSystems, MessageBoxButtons.OK);
						}

						e.Cancel = true;
					}
				}
				catch(Exception ex)
				{
					// An exception during validation is only written to the console, and the form
					// then closes.
					Console.WriteLine(ex.Message);
				}

			}
		}

		public void InitializeVoice()
		{
			IVoiceProvider01 vp = VoiceDynLoad.vp;
			// Voice is wired only when the provider reports it is initialized; activating the form
			// sends its vocabulary and deactivating it unloads it.
			if (vp.VoiceIsInitialized())
			{
				ToothRangeSelectFormVoice tvoice = new ToothRangeSelectFormVoice(vp);
				tvoice.InjectVoiceSend(vp);
				tvoice.InjectToothRangeSelectForm(this);
				this.Activated += new EventHandler(tvoice.SendVocab);
				this.Deactivate += new EventHandler(tvoice.UnloadVocab);
			}
		}
	}
}
