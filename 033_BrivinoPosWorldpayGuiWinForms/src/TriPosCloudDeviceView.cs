/*
 * Lets the user edit a cloud triPOS device's description, idle-screen message, activation code and
 * lane id by binding its text boxes to a TriPosCloudDeviceViewModel, then hands the OK click to
 * the view model's OkCommand. Bind links each box's Text and each label/box pair's Visible to a
 * view-model property, all with DataSourceUpdateMode.OnPropertyChanged, so the view model holds
 * the typed values when OK runs.
 */
using System;
using System.Windows.Forms;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Worldpay.Core.ConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices;
using Brivino.Gui.Mvvm.WinForms;

namespace Brivino.Pos.Worldpay.Gui.WinForms
{
	public partial class TriPosCloudDeviceView : PosBaseView<TriPosCloudDeviceViewModel>, ITriPosDeviceView
	{
		public TriPosCloudDeviceView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// ViewModel must already be set when this runs, because every binding uses it as the data
		/// source.
		/// </summary>
		protected override void Bind()
		{
			BindLaneId();
			BindActivationCode();
			BindLaneIdAndActivationCodeVisibilities();
			BindDescription();
			BindIdleScreenMessage();
		}

		/// <summary>
		/// Each label and its box follow the same flag, so they show and hide together; the
		/// activation-code and lane-id boxes share one position on the dialog, so these flags
		/// decide which one is seen there.
		/// </summary>
		private void BindLaneIdAndActivationCodeVisibilities()
		{
			BindingHelper.CreateBinding(this.labelActivationCode.DataBindings, "Visible", ViewModel, "ShowActivationCode", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(this.textBoxActivationCode.DataBindings, "Visible", ViewModel, "ShowActivationCode", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(this.labelLaneId.DataBindings, "Visible", ViewModel, "ShowLaneId", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(this.textBoxLaneId.DataBindings, "Visible", ViewModel, "ShowLaneId", true, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindIdleScreenMessage()
		{
			BindingHelper.CreateBinding(
				this.textBoxIdleScreenMessage.DataBindings, 
				"Text", 
				ViewModel, 
				"IdleMessage", 
				true, 
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindDescription()
		{
			BindingHelper.CreateBinding(
				this.textBoxDescription.DataBindings,
				"Text",
				ViewModel,
				"Description",
				true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		private void BindActivationCode()
		{
			BindingHelper.CreateBinding(
				this.textBoxActivationCode.DataBindings,
				"Text",
				ViewModel,
				"ActivationCode",
				true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// textBoxLaneId is read-only in the designer, so this binding in practice only displays
		/// LaneId.
		/// </summary>
		private void BindLaneId()
		{
			BindingHelper.CreateBinding(
				this.textBoxLaneId.DataBindings,
				"Text",
				ViewModel,
				"LaneId",
				true,
				DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// Unlike Cancel, the OK button has no DialogResult, so the click by itself does not close
		/// the dialog; the form itself is passed as the command parameter.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			var currentCursor = ShowWaitCursor();

			ViewModel.OkCommand.Execute(this);

			ShowPreviousCursor(currentCursor);
		}

		/// <summary>
		/// Captures Cursor.Current before switching the form's Cursor, so ShowPreviousCursor can
		/// put it back.
		/// </summary>
		private Cursor ShowWaitCursor()
		{
			var currentCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;
			return currentCursor;
		}

		private void ShowPreviousCursor(Cursor previousCursor)
		{
			Cursor = previousCursor;
		}
	}
}
