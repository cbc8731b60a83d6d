/*
 * Shows required claim attachments in a virtual list and passes add, edit, delete, import and
 * selection changes to a view model supplied through Bind. Bind ties button states and the dental
 * radio button to view-model properties and listens for PropertyChanged. An "Attachments" change
 * refills the list from FilteredAttachments, and a "SelectedAttachments" change pushes the
 * selection back into the list. Each side's handler is detached while it writes the other's
 * selection, so a change does not echo back. Bind must run before any button or list event fires,
 * because every handler dereferences viewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Rallato.Common.Helpers;
using Brivino.Gui.Mvvm;
using Rallato.AttachmentAPI.Business;
using Rallato.Controls.Welvavel;

namespace Rallato.AttachmentAPI.UI
{
	/// <summary>
	/// Provides a list of requirements.  The control allows for editing existing
	/// requirements as well as adding new ones.  Additionally, requirements can
	/// be edited by double-clicking on an existing requirement.
	/// </summary>
	public partial class ManageRequiredAttachmentsControl : UserControl,
		IManageRequiredAttachmentsView
	{
		#region Fields
		
		IManageRequiredAttachmentsViewModel viewModel;
		
		#endregion
		
		#region Constructors
		
		public ManageRequiredAttachmentsControl()
		{
			InitializeComponent();
			// Lets the search bar filter the list's rows as the user types.
			searchBar1.HookToFastListView(welvavelControl);
			welvavelControl.SelectionChanged += WelvavelControl_SelectionChanged;
		}
		
		#endregion
		
		#region Methods
		
		public void Bind(IManageRequiredAttachmentsViewModel viewModel)
		{
			// Unhooks the previous model first so a rebind neither subscribes twice nor adds a
			// second binding to the same control property, which WinForms rejects.
			if (this.viewModel != null)
			{
				this.viewModel.PropertyChanged -= ViewModel_PropertyChanged;
				buttonImportReq.DataBindings.Clear();
				buttonDelete.DataBindings.Clear();
				buttonEdit.DataBindings.Clear();
				radioButtonDental.DataBindings.Clear();
				radioButtonDental.CheckedChanged -= RadioButtonDental_CheckedChanged;
			}
			
			this.viewModel = viewModel;
			
			// Passing null only detaches, and the list keeps whatever rows it last showed.
			if (viewModel != null)
			{
				this.viewModel.PropertyChanged += ViewModel_PropertyChanged;
				
				// Visibility and enablement both follow ShowRequirementImport.
				buttonImportReq.DataBindings.Add("Visible", viewModel, "ShowRequirementImport");
				buttonImportReq.DataBindings.Add("Enabled", viewModel, "ShowRequirementImport");

				buttonDelete.DataBindings.Add("Enabled", viewModel, "DeleteEnabled");
				buttonEdit.DataBindings.Add("Enabled", viewModel, "EditEnabled");
				radioButtonDental.DataBindings.Add("Checked", viewModel, "ShowDental");
				// Subscribed after the binding exists, so every later check change, including one
				// from the user, writes ShowDental back to the model.
				radioButtonDental.CheckedChanged += RadioButtonDental_CheckedChanged;
				
				Populate(viewModel.FilteredAttachments);
			}
		}
		
		private void RadioButtonDental_CheckedChanged(object sender, EventArgs e)
		{
			viewModel.ShowDental = radioButtonDental.Checked;
		}

		private void WelvavelControl_SelectionChanged(object sender, EventArgs e)
		{
			// Detached so the model's resulting SelectedAttachments notification does not reset
			// the list's selection while it is still changing.
			viewModel.PropertyChanged -= ViewModel_PropertyChanged;
			viewModel.SelectedAttachments = welvavelControl.SelectedObjects.Cast<object>().ToList();
			viewModel.PropertyChanged += ViewModel_PropertyChanged;
		}
		
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e != null)
			{
				if (e.PropertyName == "Attachments")
				{
					Populate(viewModel.FilteredAttachments);
				}
				if (e.PropertyName?.EqualsOrdinal("SelectedAttachments") == true)
				{
					//need to recover from the bad state in our control when the property
					//changed as a result of a remote call
					welvavelControl.SelectionChanged -= WelvavelControl_SelectionChanged;
					// The cast requires the model's SelectedAttachments to implement IList.
					welvavelControl.SelectedObjects = (IList) viewModel.SelectedAttachments;
					welvavelControl.SelectionChanged += WelvavelControl_SelectionChanged;
					// ensure the last selected item is visible
					if (welvavelControl.Items.Count > 0 && welvavelControl.SelectedIndices.Count > 0)
					{
						// Scrolls to the highest selected index, since SelectedIndices can hold
						// several rows.
						var index = welvavelControl.SelectedIndices.OfType<int>().Last();
						welvavelControl.Items[index].EnsureVisible();
						welvavelControl.Focus();
					}
				}
			}
		}
		
		/// <summary>
		/// Replaces every row, then BuildList redraws the list from the new contents.
		/// </summary>
		private void Populate(ICollection collection)
		{
			welvavelControl.ClearObjects();
			welvavelControl.AddObjects(collection);
			welvavelControl.BuildList();
		}
		
		private void Add_Click(object sender, EventArgs e)
		{
			viewModel.AddRequirement();
		}
		
		private void Edit_Click(object sender, EventArgs e)
		{
			viewModel.EditRequirement();
		}
		
		private void Delete_Click(object sender, EventArgs e)
		{
			viewModel.DeleteRequirements();
		}
		#endregion
		
		#region IManageRequiredAttachmentsView Members
		
		public DialogResult View(IManageRequiredAttachmentsViewModel viewModel)
		{
			throw new NotImplementedException();
		}

		#endregion
		
		#region IInvoker Members
		
		public void ExecuteOrInvoke(Action method)
		{
			throw new NotImplementedException();
		}
		
		#endregion

		private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
		{
			//Don't want any editing that is in place. Use popups instead.
			e.Cancel = true;
			viewModel.EditRequirement();
			// Both arguments are ignored by the handler; this re-sends the list's current
			// selection to the model after the edit popup.
			WelvavelControl_SelectionChanged(null, null);
		}

		private void buttonImportReq_Click(object sender, EventArgs e)
		{
			viewModel.ImportRequirements();
		}
	}
}
